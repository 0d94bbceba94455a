/*
 * Prospect sign-up form. The prp_ members carry the person's data under the wire keys given in
 * each DataMember, and most are paired with Visible and Required flags. The later flags report
 * outcomes such as success, an existing prospect, individual or user, and whether a message was
 * sent. Centers and Consents supply choice lists, and AnalyticalData holds traffic-source details.
 * ActivityForm is a separate contract in the same file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ProspectForm : GeneralInputParameters
    {
        [DataMember]
        public Guid? PrpId { get; set; }

        [DataMember]
        public Guid? IndId { get; set; }

        /// <summary>
        /// The Name value is the wire key, so the property can be renamed without changing the
        /// payload. Editing a Name changes what clients must send.
        /// </summary>
        [DataMember(Name = "prp_email")]
        public string PrpEmail { get; set; }

        [DataMember(Name = "prp_nome")]
        public string PrpNome { get; set; }

        /// <summary>
        /// Each field in this group comes with Visible and Required bools, and both arrive as false
        /// when omitted.
        /// </summary>
        [DataMember(Name = "prp_pais_visible")]
        public bool PrpPaisVisible { get; set; }

        [DataMember(Name = "prp_pais_required")]
        public bool PrpPaisRequired { get; set; }

        [DataMember(Name = "prp_pais")]
        public string PrpPais { get; set; }

        [DataMember(Name = "prp_ncont_visible")]
        public bool PrpNcontVisible { get; set; }

        [DataMember(Name = "prp_ncont_required")]
        public bool PrpNcontRequired { get; set; }

        [DataMember(Name = "prp_ncont")]
        public string PrpNcont { get; set; }

        /// <summary>
        /// The wire key prp_cenid differs from the property name PrpCenIdInsc, and payloads use the
        /// shorter key.
        /// </summary>
        [DataMember(Name = "prp_cenid_visible")]
        public bool PrpCenIdInscVisible { get; set; }

        [DataMember(Name = "prp_cenid_required")]
        public bool PrpCenIdInscRequired { get; set; }

        [DataMember(Name = "prp_cenid")]
        public string PrpCenIdInsc { get; set; }

        [DataMember(Name = "prp_telemovel1_visible")]
        public bool PrpTelemovel1Visible { get; set; }

        [DataMember(Name = "prp_telemovel1_required")]
        public bool PrpTelemovel1Required { get; set; }

        [DataMember(Name = "prp_telemovel1")]
        public string PrpTelemovel1 { get; set; }

        [DataMember(Name = "prp_dtnasc_visible")]
        public bool PrpDtNascVisible { get; set; }

        [DataMember(Name = "prp_dtnasc_required")]
        public bool PrpDtNascRequired { get; set; }

        /// <summary>
        /// PrpDtNasc travels as an unparsed string, not a DateTime.
        /// </summary>
        [DataMember(Name = "prp_dtnasc")]
        public string PrpDtNasc { get; set; }

        [DataMember(Name = "prp_sexo_visible")]
        public bool PrpSexoVisible { get; set; }

        [DataMember(Name = "prp_sexo_required")]
        public bool PrpSexoRequired { get; set; }

        /// <summary>
        /// Gender is a non-nullable enum, so an omitted prp_sexo takes the enum's zero value.
        /// </summary>
        [DataMember(Name = "prp_sexo")]
        public Gender PrpSexo { get; set; }

        [DataMember(Name = "prp_notas_visible")]
        public bool PrpNotasVisible { get; set; }

        [DataMember(Name = "prp_notas_required")]
        public bool PrpNotasRequired { get; set; }

        [DataMember(Name = "prp_notas")]
        public string PrpNotas { get; set; }

        /// <summary>
        /// From here down, members have no Name, so the property names are the wire keys.
        /// </summary>
        [DataMember]
        public IEnumerable<Center> Centers { get; set; }

        [DataMember]
        public IEnumerable<ConsentField> Consents { get; set; }

        [DataMember]
        public string URL { get; set; }

        [DataMember]
        public bool IsSucceded { get; set; }

        [DataMember]
        public bool AlreadyProspect { get; set; }

        [DataMember]
        public bool AlreadyInd { get; set; }

        [DataMember]
        public bool CanUpdateInd { get; set; }

        [DataMember]
        public bool AlreadyUser { get; set; }

        [DataMember]
        public bool IsLandingPage { get; set; }

        [DataMember]
        public bool NotSendMessage { get; set; }

        [DataMember]
        public bool MessageSent { get; set; }

        [DataMember]
        public Analytics AnalyticalData { get; set; }
    }

    /// <summary>
    /// ActivityForm builds on RegisterForm, not on ProspectForm, and adds only a nullable FormId.
    /// </summary>
    [DataContract]
    public class ActivityForm : RegisterForm
    {
        [DataMember]
        public int? FormId { get; set; }
    }
}
