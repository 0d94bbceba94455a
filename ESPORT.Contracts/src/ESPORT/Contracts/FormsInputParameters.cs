/*
 * Form lookup filters. The nullable FrmId, Visible, Initial and HasDefaultValue stay null when not
 * sent, so "no filter" can be told apart from false or 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FormsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public int? FrmId { get; set; }

        [DataMember]
        public List<int> Types { get; set; }

        [DataMember]
        public bool? Visible { get; set; }

        [DataMember]
        public bool? Initial { get; set; }

        [DataMember]
        public bool? HasDefaultValue { get; set; }
    }
}
