/*
 * Defines two WCF-style data contracts, RegisterForm and FormModel, that carry registration and
 * profile data and dynamic form data between callers and services, with no behaviour of their own.
 * RegisterForm holds most of the input fields as repeated groups: a label, a visible flag, a
 * required flag and a value, each mapped to a fixed snake_case wire name. It also carries lookup
 * lists, consent and questionnaire data, dynamic form questions and answers, and several flags.
 * FormModel repeats the identity Guids and the dynamic form members for a single form, using
 * IEnumerable where RegisterForm uses List. Both depend on DataContractSerializer rules: only
 * [DataMember] properties travel, and no constructor runs on deserialization.
 */
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace ESPORT.Contracts
{
    /// <summary>
    /// Opt-in contract: only [DataMember] properties are serialized. With DataContractSerializer,
    /// members of the base GeneralInputParameters are written before these, and members without an
    /// Order are sorted alphabetically by wire name. Renaming a Name value therefore changes both
    /// the key and the element order.
    /// </summary>
    [DataContract]
    public class RegisterForm : GeneralInputParameters
    {

        /// <summary>
        /// Members with no Name use the C# property name on the wire. Renaming the property, for
        /// example AppUserId, changes the contract for every client.
        /// </summary>
        [DataMember]
        public string AppUserId { get; set; }
        /// <summary>
        /// ID da Individual a alterar (Atualizacao do Perfil)
        /// </summary>
        [DataMember]
        public Guid? IndId { get; set; }
        /// <summary>
        /// EntId and PrpId are nullable like IndId, so a caller that omits them gets null rather
        /// than Guid.Empty. Code reading them must check HasValue.
        /// </summary>
        [DataMember]
        public Guid? EntId { get; set; }
        [DataMember]
        public Guid? PrpId { get; set; }
        //não é 100% necessário ser setado com o actual register member devido a ser identificado pro propriedades acima
        [DataMember]
        public RegisterMember UpdateType { get; set; }
        /// <summary>
        /// NeedChangeEmail and OldEmail travel next to IndEmail, but nothing in this class links or
        /// validates them. Whoever sets the flag decides what OldEmail holds.
        /// </summary>
        [DataMember]
        public bool NeedChangeEmail { get; set; }
        [DataMember]
        public string OldEmail { get; set; }
        /// <summary>
        /// The email, password, country, tax-number and name fields have only a label and a value.
        /// Unlike the groups further down, they have no visible or required flag.
        /// </summary>
        [DataMember(Name = "ind_email_label")]
        public string IndEmailLabel { get; set; }
        [DataMember(Name = "ind_email")]
        public string IndEmail { get; set; }
        [DataMember(Name = "password")]
        public string Password { get; set; }
        [DataMember(Name = "ind_pais_label")]
        public string IndPaisLabel { get; set; }
        [DataMember(Name = "ind_pais")]
        public string IndPais { get; set; }
        [DataMember(Name = "ind_ncont_label")]
        public string IndNcontLabel { get; set; }
        [DataMember(Name = "ind_ncont")]
        public string IndNcont { get; set; }
        [DataMember(Name = "ind_nome_label")]
        public string IndNomeLabel { get; set; }
        [DataMember(Name = "ind_nome")]
        public string IndNome { get; set; }
        /// <summary>
        /// The label and value use the wire names ind_socion_label and ind_socion, while the
        /// properties are spelled IndSocioN. Clients must use the wire spelling.
        /// </summary>
        [DataMember(Name = "ind_socion_label")]
        public string IndSocioNLabel { get; set; }
        /// <summary>
        /// The value is a nullable int, so a missing number stays null instead of becoming 0.
        /// </summary>
        [DataMember(Name = "ind_socion")]
        public int? IndSocioN { get; set; }        
        /// <summary>
        /// CarVisNum and CarVisStr hold a number and a string side by side. This class does nothing
        /// to keep them consistent.
        /// </summary>
        [DataMember]
        public int? CarVisNum { get; set; }
        [DataMember]
        public string CarVisStr { get; set; }
        /// <summary>
        /// Only a label is carried for ind_utenten. This contract has no value, visible or required
        /// member under that name.
        /// </summary>
        [DataMember(Name = "ind_utenten_label")]
        public string IndUtenteNLabel { get; set; }
        /// <summary>
        /// From here most fields follow a four-member pattern: _label, _visible, _required and the
        /// value. The bools default to false when absent from the payload, so a sender that omits
        /// them sends hidden and optional.
        /// </summary>
        [DataMember(Name = "ind_cenidinsc_label")]
        public string IndCenIdInscLabel { get; set; }
        [DataMember(Name = "ind_cenidinsc_visible")]
        public bool IndCenIdInscVisible { get; set; }
        [DataMember(Name = "ind_cenidinsc_required")]
        public bool IndCenIdInscRequired { get; set; }
        [DataMember(Name = "ind_cenidinsc")]
        public string IndCenIdInsc { get; set; }
        [DataMember(Name = "ind_segid_label")]
        public string IndSegIdLabel { get; set; }
        [DataMember(Name = "ind_segid_visible")]
        public bool IndSegIdVisible { get; set; }
        [DataMember(Name = "ind_segid_required")]
        public bool IndSegIdRequired { get; set; }
        [DataMember(Name = "ind_segid")]
        public string IndSegId { get; set; }
        [DataMember(Name = "ind_foto_label")]
        public string IndFotoLabel { get; set; }
        [DataMember(Name = "ind_foto_visible")]
        public bool IndFotoVisible { get; set; }
        [DataMember(Name = "ind_foto_required")]
        public bool IndFotoRequired { get; set; }
        /// <summary>
        /// The photo can arrive as raw bytes here or as a string in IndFotoBase64 below. The two
        /// are independent members and are not derived from each other.
        /// </summary>
        [DataMember(Name = "ind_foto")]
        public byte[] IndFoto { get; set; }

        [DataMember(Name = "ind_foto_base64")]
        public string IndFotoBase64 { get; set; }

        [DataMember(Name = "ind_telemovel1_label")]
        public string IndTelemovel1Label { get; set; }
        [DataMember(Name = "ind_telemovel1_visible")]
        public bool IndTelemovel1Visible { get; set; }
        [DataMember(Name = "ind_telemovel1_required")]
        public bool IndTelemovel1Required { get; set; }
        [DataMember(Name = "ind_telemovel1")]
        public string IndTelemovel1 { get; set; }
        [DataMember(Name = "ind_morada1_label")]
        public string IndMorada1Label { get; set; }
        [DataMember(Name = "ind_morada1_visible")]
        public bool IndMorada1Visible { get; set; }
        [DataMember(Name = "ind_morada1_required")]
        public bool IndMorada1Required { get; set; }
        [DataMember(Name = "ind_morada1")]
        public string IndMorada1 { get; set; }
        [DataMember(Name = "ind_morada2_label")]
        public string IndMorada2Label { get; set; }
        [DataMember(Name = "ind_morada2_visible")]
        public bool IndMorada2Visible { get; set; }
        [DataMember(Name = "ind_morada2_required")]
        public bool IndMorada2Required { get; set; }
        [DataMember(Name = "ind_morada2")]
        public string IndMorada2 { get; set; }
        [DataMember(Name = "ind_codpostal_label")]
        public string IndCodPostalLabel { get; set; }
        [DataMember(Name = "ind_codpostal_visible")]
        public bool IndCodPostalVisible { get; set; }
        [DataMember(Name = "ind_codpostal_required")]
        public bool IndCodPostalRequired { get; set; }
        [DataMember(Name = "ind_codpostal")]
        public string IndCodPostal { get; set; }
        /// <summary>
        /// The property is named IndLocalidadePostal but the wire names are ind_localidade_label
        /// and ind_localidade. This group also has no visible or required flag.
        /// </summary>
        [DataMember(Name = "ind_localidade_label")]
        public string IndLocalidadePostalLabel { get; set; }
        [DataMember(Name = "ind_localidade")]
        public string IndLocalidadePostal { get; set; }
        [DataMember(Name = "ind_dtnasc_label")]
        public string IndDtNascLabel { get; set; }
        [DataMember(Name = "ind_dtnasc_visible")]
        public bool IndDtNascVisible { get; set; }
        [DataMember(Name = "ind_dtnasc_required")]
        public bool IndDtNascRequired { get; set; }
        [DataMember(Name = "ind_dtnasc")]
        public string IndDtNasc { get; set; }
        [DataMember(Name = "ind_enceducacao_label")]
        public string IndEncEducacaoLabel { get; set; }
        [DataMember(Name = "ind_enceducacao_visible")]
        public bool IndEncEducacaoVisible { get; set; }
        [DataMember(Name = "ind_enceducacao_required")]
        public bool IndEncEducacaoRequired { get; set; }
        [DataMember(Name = "ind_enceducacao")]
        public string IndEncEducacao { get; set; }
        [DataMember(Name = "ind_telurgencia_label")]
        public string IndTelUrgenciaLabel { get; set; }
        [DataMember(Name = "ind_telurgencia_visible")]
        public bool IndTelUrgenciaVisible { get; set; }
        [DataMember(Name = "ind_telurgencia_required")]
        public bool IndTelUrgenciaRequired { get; set; }
        [DataMember(Name = "ind_telurgencia")]
        public string IndTelUrgencia { get; set; }
        [DataMember(Name = "ind_sexo_label")]
        public string IndSexoLabel { get; set; }
        [DataMember(Name = "ind_sexo_visible")]
        public bool IndSexoVisible { get; set; }
        [DataMember(Name = "ind_sexo_required")]
        public bool IndSexoRequired { get; set; }
        /// <summary>
        /// Unlike the other values in these groups, this one is the Gender enum rather than a
        /// string. A missing value deserializes to the enum's zero value, not to null.
        /// </summary>
        [DataMember(Name = "ind_sexo")]
        public Gender IndSexo { get; set; }

        [DataMember(Name = "ind_docnum_label")]
        public string IndDocNumLabel { get; set; }
        [DataMember(Name = "ind_docnum_visible")]
        public bool IndDocNumVisible { get; set; }
        [DataMember(Name = "ind_docnum_required")]
        public bool IndDocNumRequired { get; set; }
        [DataMember(Name = "ind_docnum")]
        public string IndDocNum { get; set; }

        /// <summary>
        /// The NIB holder fields use the wire prefix ind_titular, not ind_nib_titular, even though
        /// the properties are named IndNibTitular. Match the wire name when building payloads.
        /// </summary>
        [DataMember(Name = "ind_titular_label")]
        public string IndNibTitularLabel { get; set; }
        [DataMember(Name = "ind_titular_visible")]
        public bool IndNibTitularVisible { get; set; }
        [DataMember(Name = "ind_titular_required")]
        public bool IndNibTitularRequired { get; set; }
        [DataMember(Name = "ind_titular")]
        public string IndNibTitular { get; set; }
        [DataMember(Name = "ind_nib_label")]
        public string IndNibLabel { get; set; }
        [DataMember(Name = "ind_nib_visible")]
        public bool IndNibVisible { get; set; }
        [DataMember(Name = "ind_nib_required")]
        public bool IndNibRequired { get; set; }
        [DataMember(Name = "ind_nib")]
        public string IndNib { get; set; }
        /// <summary>
        /// UpdateNIB has no Name, so it travels as UpdateNIB. Nothing in this class ties it to the
        /// IndNib values.
        /// </summary>
        [DataMember]
        public bool UpdateNIB { get; set; }
        [DataMember(Name = "ind_atestadomedico_label")]
        public string IndAtMedicoLabel { get; set; }
        [DataMember(Name = "ind_atestadomedico_visible")]
        public bool IndAtMedicoVisible { get; set; }
        [DataMember(Name = "ind_atestadomedico_required")]
        public bool IndAtMedicoRequired { get; set; }
        /// <summary>
        /// Properties ending in B64 are plain strings, and their wire names drop that suffix
        /// (ind_atestadomedico, ind_segcomprovativo). No encoding or decoding happens in this
        /// class.
        /// </summary>
        [DataMember(Name = "ind_atestadomedico")]
        public string IndAtMedicoB64 { get; set; }
        [DataMember(Name = "ind_segcomprovativo_label")]
        public string IndSegComprovativoLabel { get; set; }
        [DataMember(Name = "ind_segcomprovativo_visible")]
        public bool IndSegComprovativoVisible { get; set; }
        [DataMember(Name = "ind_segcomprovativo_required")]
        public bool IndSegComprovativoRequired { get; set; }
        [DataMember(Name = "ind_segcomprovativo")]
        public string IndSegComprovativoB64 { get; set; }
        /// <summary>
        /// Upload slots 1 to 3 repeat the same four-member pattern. Their values are strings
        /// exposed under B64-suffixed property names, while the wire names are ind_uploadN.
        /// </summary>
        [DataMember(Name = "ind_upload1_label")]
        public string IndUpload1Label { get; set; }
        [DataMember(Name = "ind_upload1_visible")]
        public bool IndUpload1Visible { get; set; }
        [DataMember(Name = "ind_upload1_required")]
        public bool IndUpload1Required { get; set; }
        [DataMember(Name = "ind_upload1")]
        public string IndUpload1B64 { get; set; }
        [DataMember(Name = "ind_upload2_label")]
        public string IndUpload2Label { get; set; }
        [DataMember(Name = "ind_upload2_visible")]
        public bool IndUpload2Visible { get; set; }
        [DataMember(Name = "ind_upload2_required")]
        public bool IndUpload2Required { get; set; }
        [DataMember(Name = "ind_upload2")]
        public string IndUpload2B64 { get; set; }
        [DataMember(Name = "ind_upload3_label")]
        public string IndUpload3Label { get; set; }
        [DataMember(Name = "ind_upload3_visible")]
        public bool IndUpload3Visible { get; set; }
        [DataMember(Name = "ind_upload3_required")]
        public bool IndUpload3Required { get; set; }
        [DataMember(Name = "ind_upload3")]
        public string IndUpload3B64 { get; set; }
        /// <summary>
        /// Free-text slots 1 to 3 follow the four-member pattern, and their values are plain
        /// strings.
        /// </summary>
        [DataMember(Name = "ind_text1_label")]
        public string IndText1Label { get; set; }
        [DataMember(Name = "ind_text1_visible")]
        public bool IndText1Visible { get; set; }
        [DataMember(Name = "ind_text1_required")]
        public bool IndText1Required { get; set; }
        [DataMember(Name = "ind_text1")]
        public string IndText1 { get; set; }
        [DataMember(Name = "ind_text2_label")]
        public string IndText2Label { get; set; }
        [DataMember(Name = "ind_text2_visible")]
        public bool IndText2Visible { get; set; }
        [DataMember(Name = "ind_text2_required")]
        public bool IndText2Required { get; set; }
        [DataMember(Name = "ind_text2")]
        public string IndText2 { get; set; }
        [DataMember(Name = "ind_text3_label")]
        public string IndText3Label { get; set; }
        [DataMember(Name = "ind_text3_visible")]
        public bool IndText3Visible { get; set; }
        [DataMember(Name = "ind_text3_required")]
        public bool IndText3Required { get; set; }
        [DataMember(Name = "ind_text3")]
        public string IndText3 { get; set; }
        /// <summary>
        /// Choice slots carry a fifth member, the *choices string. Its wire name has no underscore
        /// before "choices" (ind_choice1choices). This class does not define its format.
        /// </summary>
        [DataMember(Name = "ind_choice1_label")]
        public string IndChoice1Label { get; set; }
        [DataMember(Name = "ind_choice1_visible")]
        public bool IndChoice1Visible { get; set; }
        [DataMember(Name = "ind_choice1_required")]
        public bool IndChoice1Required { get; set; }
        [DataMember(Name = "ind_choice1")]
        public string IndChoice1 { get; set; }
        [DataMember(Name = "ind_choice1choices")]
        public string IndChoice1Choices { get; set; }
        [DataMember(Name = "ind_choice2_label")]
        public string IndChoice2Label { get; set; }
        [DataMember(Name = "ind_choice2_visible")]
        public bool IndChoice2Visible { get; set; }
        [DataMember(Name = "ind_choice2_required")]
        public bool IndChoice2Required { get; set; }
        [DataMember(Name = "ind_choice2")]
        public string IndChoice2 { get; set; }
        [DataMember(Name = "ind_choice2choices")]
        public string IndChoice2Choices { get; set; }
        [DataMember(Name = "ind_choice3_label")]
        public string IndChoice3Label { get; set; }
        [DataMember(Name = "ind_choice3_visible")]
        public bool IndChoice3Visible { get; set; }
        [DataMember(Name = "ind_choice3_required")]
        public bool IndChoice3Required { get; set; }
        [DataMember(Name = "ind_choice3")]
        public string IndChoice3 { get; set; }
        [DataMember(Name = "ind_choice3choices")]
        public string IndChoice3Choices { get; set; }
        /// <summary>
        /// The additional-field slots in this class are numbered 4 to 9. The same four-member
        /// pattern applies, with string values.
        /// </summary>
        [DataMember(Name = "ind_addition4_label")]
        public string IndAddition4Label { get; set; }
        [DataMember(Name = "ind_addition4_visible")]
        public bool IndAddition4Visible { get; set; }
        
        [DataMember(Name = "ind_addition4_required")]
        public bool IndAddition4Required { get; set; }
        [DataMember(Name = "ind_addition4")]
        public string IndAddition4 { get; set; }
        [DataMember(Name = "ind_addition5_label")]
        public string IndAddition5Label { get; set; }
        [DataMember(Name = "ind_addition5_visible")]
        public bool IndAddition5Visible { get; set; }
        [DataMember(Name = "ind_addition5_required")]
        public bool IndAddition5Required { get; set; }
        [DataMember(Name = "ind_addition5")]
        public string IndAddition5 { get; set; }
        [DataMember(Name = "ind_addition6_label")]
        public string IndAddition6Label { get; set; }
        [DataMember(Name = "ind_addition6_visible")]
        public bool IndAddition6Visible { get; set; }
        [DataMember(Name = "ind_addition6_required")]
        public bool IndAddition6Required { get; set; }
        [DataMember(Name = "ind_addition6")]
        public string IndAddition6 { get; set; }
        [DataMember(Name = "ind_addition7_label")]
        public string IndAddition7Label { get; set; }
        [DataMember(Name = "ind_addition7_visible")]
        public bool IndAddition7Visible { get; set; }
        [DataMember(Name = "ind_addition7_required")]
        public bool IndAddition7Required { get; set; }
        [DataMember(Name = "ind_addition7")]
        public string IndAddition7 { get; set; }
        [DataMember(Name = "ind_addition8_label")]
        public string IndAddition8Label { get; set; }
        [DataMember(Name = "ind_addition8_visible")]
        public bool IndAddition8Visible { get; set; }
        [DataMember(Name = "ind_addition8_required")]
        public bool IndAddition8Required { get; set; }
        [DataMember(Name = "ind_addition8")]
        public string IndAddition8 { get; set; }
        [DataMember(Name = "ind_addition9_label")]
        public string IndAddition9Label { get; set; }
        [DataMember(Name = "ind_addition9_visible")]
        public bool IndAddition9Visible { get; set; }
        [DataMember(Name = "ind_addition9_required")]
        public bool IndAddition9Required { get; set; }
        [DataMember(Name = "ind_addition9")]
        public string IndAddition9 { get; set; }


        /// <summary>
        /// Collections are null, not empty, when absent from the payload, because no constructor or
        /// initializer runs during deserialization. Readers must null-check Centers and Segments
        /// before enumerating them.
        /// </summary>
        [DataMember]
        public IEnumerable<Center> Centers { get; set; }
        [DataMember]
        public IEnumerable<Segment> Segments { get; set; }
        /// <summary>
        /// OtherFrmIds is a List&lt;int&gt; that serializes as a plain array of ints. Duplicates
        /// are kept as sent.
        /// </summary>
        [DataMember]
        public List<int> OtherFrmIds { get; set; }
        [DataMember]
        public bool UsePARQ { get; set; }
        /// <summary>
        /// PARQ is a bool array whose length and index meanings are not fixed by this contract.
        /// UsePARQ is a separate flag; this class does not enforce any relation between the two.
        /// </summary>
        [DataMember]
        public bool[] PARQ { get; set; }
        /// <summary>
        /// Consents is a sequence of ConsentField items. It is null when omitted, like the other
        /// collections.
        /// </summary>
        [DataMember]
        public IEnumerable<ConsentField> Consents { get; set; }

        /// <summary>
        /// IsSucceded and URL use their property names as wire names, so the spelling IsSucceded
        /// must be matched exactly by clients.
        /// </summary>
        [DataMember]
        public bool IsSucceded { get; set; }
        [DataMember]
        public string URL { get; set; }

        /// <summary>
        /// ResetPassURL and ResetPassCode are independent strings. This class neither builds nor
        /// checks them.
        /// </summary>
        [DataMember]
        public string ResetPassURL { get; set; }

        [DataMember]
        public string ResetPassCode { get; set; }

        /// <summary>
        /// SendRegisterEmail and MessageSent are separate flags. Setting one does not change the
        /// other anywhere in this class.
        /// </summary>
        [DataMember]
        public bool SendRegisterEmail { get; set; }
        [DataMember]
        public bool MessageSent { get; set; }
        /// <summary>
        /// Companhion, Family and GetForm10 are plain flags that default to false. The spelling
        /// Companhion is part of the wire contract.
        /// </summary>
        [DataMember]
        public bool Companhion { get; set; }
        [DataMember]
        public bool Family { get; set; }
        [DataMember]
        public bool GetForm10 { get; set; }

        /// <summary>
        /// AnalyticalData is a single nested object, null when omitted.
        /// </summary>
        [DataMember]
        public Analytics AnalyticalData { get; set; }
        /// <summary>
        /// Here the dynamic form collections are List&lt;T&gt;, while FormModel uses
        /// IEnumerable&lt;T&gt; for the same names. Moving data between the two needs an explicit
        /// copy or conversion.
        /// </summary>
        [DataMember]
        public List<FormQuestions> DynamicFormQuestions { get; set; }

        [DataMember]
        public List<FormsAnswers> DynamicFormAnswers { get; set; }

        /// <summary>
        /// Unlike the question, answer and query lists, DynamicFormDynamicAnswers is a single
        /// string. Its format is not defined in this class.
        /// </summary>
        [DataMember]
        public string DynamicFormDynamicAnswers { get; set; }

        [DataMember]
        public List<FormsQueries> DynamicFormQueries { get; set; }


        /// <summary>
        /// SessionId is a plain string with no validation here.
        /// </summary>
        [DataMember]
        public string SessionId { get; set; }

        /// <summary>
        /// O centro de desporto tem referencia sdd associada
        /// </summary>
        [DataMember]
        public bool HasSDDReference { get; set; }

        /// <summary>
        ///  Não reutiliza cache, para os listings com caching (como os cps) chamar a função de reload do cache antes de ir buscar a listagem
        /// </summary>
        [DataMember]
        public bool NotUseCache { get; set; }

        /// <summary>
        /// Override para criação de cliente, para não atribuir um cpos ou criar correspondencias de localidade
        /// </summary>
        [DataMember]
        public bool NotToLoadPostalCodes { get; set; }

        /// <summary>
        /// LoadCountries is a plain flag with no Name, so it travels as LoadCountries and defaults
        /// to false.
        /// </summary>
        [DataMember]
        public bool LoadCountries { get; set; }
    }




    /// <summary>
    /// Smaller contract for one dynamic form, identified by Id. It carries the same nullable
    /// identity Guids and dynamic form members as RegisterForm, with no labels or visibility flags.
    /// </summary>
    [DataContract]
    public class FormModel
    {
        /// <summary>
        /// ID do formulário (workflow step)
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// ID da individual
        /// </summary>
        [DataMember]
        public Guid? IndId { get; set; }
        /// <summary>
        /// EntId, PrpId and OperatorId are nullable. Omitted values arrive as null rather than
        /// Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid? EntId { get; set; }
        [DataMember]
        public Guid? PrpId { get; set; }
        [DataMember]
        public Guid? OperatorId { get; set; }
        /// <summary>
        /// CenterId is a string while SegmentId is a nullable int. Callers must not assume both ids
        /// share a type.
        /// </summary>
        [DataMember]
        public string CenterId { get; set; }
        [DataMember]
        public int? SegmentId { get; set; }
        /// <summary>
        /// These collections are typed as IEnumerable&lt;T&gt;. They are null when omitted, so
        /// null-check them before iterating.
        /// </summary>
        [DataMember]
        public IEnumerable<FormQuestions> DynamicFormQuestions { get; set; }
        [DataMember]
        public IEnumerable<FormsAnswers> DynamicFormAnswers { get; set; }
        [DataMember]
        public string DynamicFormDynamicAnswers { get; set; }
        [DataMember]
        public IEnumerable<FormsQueries> DynamicFormQueries { get; set; }
    }
}
