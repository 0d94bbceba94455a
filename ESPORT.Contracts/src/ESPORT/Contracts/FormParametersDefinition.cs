/*
 * Serializable shapes for form fields and a registration form. FormField describes how one named
 * field is shown. RegisterTryMeFreeForm holds the person's entered data together with lookup lists
 * (centers, segments, consents) and result flags, so one type carries both the input and what
 * comes back with it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FormField
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool IsVisible { get; set; }

        [DataMember]
        public bool ReadOnly { get; set; }

        [DataMember]
        public string Language { get; set; }
    }

    [DataContract]
    public class RegisterTryMeFreeForm : GeneralInputParameters
    {
        [DataMember]
        public Guid? IndId { get; set; }

        /// <summary>
        /// Name sets the serialized key, so this travels as ind_email rather than IndEmail; the
        /// next two members follow the same pattern.
        /// </summary>
        [DataMember(Name = "ind_email")]
        public string IndEmail { get; set; }

        [DataMember(Name = "ind_nome")]
        public string IndNome { get; set; }

        [DataMember(Name = "ind_cenidinsc")]
        public string IndCenIdInsc { get; set; }
        /// <summary>
        /// Has no DataMember attribute, so data-contract serialization neither writes nor reads it.
        /// </summary>
        public int? IndSegId { get; set; }

        [DataMember]
        public string IndTelemovel1 { get; set; }

        [DataMember]
        public IEnumerable<Center> Centers { get; set; }

        [DataMember]
        public IEnumerable<Segment> Segments { get; set; }

        [DataMember]
        public IEnumerable<ConsentField> Consents { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public bool IsSucceded { get; set; }

        [DataMember]
        public bool MessageSent { get; set; }

        [DataMember]
        public Analytics AnalyticalData { get; set; }
    }
}
