using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static ESPORT.Enums.BusinessEnums;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Service
    /// </summary>
    [DataContract]
    public class Activity
    {
        /// <summary>
        /// Id of the service
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// ID of the service header
        /// </summary>
        [DataMember]
        public int? FamilyId { get; set; }

        /// <summary>
        /// Title of the service
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Title of the Family, if it applies
        /// </summary>
        [DataMember]
        public string FamilyTitle { get; set; }

        /// <summary>
        /// Subtitle of the service
        /// </summary>
        [DataMember]
        public string Subtitle { get; set; }

        /// <summary>
        /// Text of the service
        /// </summary>
        [DataMember]
        public string Text { get; set; }

        /// <summary>
        /// Footer text of the service
        /// </summary>
        [DataMember]
        public string Footer { get; set; }

        /// <summary>
        /// Mobile text of the service
        /// </summary>
        [DataMember]
        public string Mobile { get; set; }

        /// <summary>
        /// Popup text of the service
        /// </summary>
        [DataMember]
        public string Popup { get; set; }

        /// <summary>
        /// Show Club filter
        /// </summary>
        [DataMember]
        public bool Club { get; set; }

        /// <summary>
        /// Show Region filter
        /// </summary>
        [DataMember]
        public bool Region { get; set; }

        /// <summary>
        /// Show Country filter
        /// </summary>
        [DataMember]
        public bool Country { get; set; }

        /// <summary>
        /// Start date of the service
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// End date of the service
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// True if it's a favorite
        /// </summary>
        [DataMember]
        public bool Favorite { get; set; }

        /// <summary>
        /// Order
        /// </summary>
        [DataMember]
        public int Order { get; set; }
        
        /// <summary>
        /// Size of ticket in cards
        /// </summary>
        [DataMember]
        public short CardSizePortal { get; set; }

        /// <summary>
        /// Size of ticket in cards
        /// </summary>
        [DataMember]
        public short CardSizeSA { get; set; }

        /// <summary>
        /// True if a popup should be shown on a timer choose plan page
        /// </summary>
        [DataMember]
        public bool PopupForTimerChoosePlan { get; set; }

        /// <summary>
        /// True if an activity is exclusive
        /// </summary>
        [DataMember]
        public bool Exclusive { get; set; }

        /// <summary>
        /// Identifier code to relate two or more activities, to only let the client be enrolled in one of the related ones
        /// </summary>
        [DataMember]
        public string ExclusionGroup { get; set; }

        /// <summary>
        /// If an activity can be switch to, there's the need to identify the origin and destination categories and level
        /// E.g: Swimming (Id2) L1 can be switched to Swimming (Id 1) L2, but not to Swimming (Id1) L1
        /// </summary>
        [DataMember]
        public short SwitchStatus { get; set; }

        /// <summary>
        /// If an activity can be switch to, there's the need to identify the origin and destination categories and level
        /// E.g: Swimming (Id2) L1 can be switched to Swimming (Id 1) L2, but not to Swimming (Id1) L1
        /// </summary>
        [DataMember]
        public short SwitchLevel { get; set; }

        /// <summary>
        /// Activities to be switched, but in different categories (there is the need to identify the group they belong)
        /// E.g.: Swimming L1 can be switched to Grupo Ativo L1
        /// </summary>
        [DataMember]
        public string SwitchGroup { get; set; }

        /// <summary>
        /// Identification of the tax rate
        /// </summary>
        [DataMember]
        public List<Tax> Tax { get; set; }

        /// <summary>
        /// Identification of a segment or price level
        /// </summary>
        [DataMember]
        public Segment Segment { get; set; }

        /// <summary>
        /// List of subprojects
        /// </summary>
        [DataMember]
        public string SubProjects { get; set; }

        /// <summary>
        /// Activity family
        /// </summary>
        [DataMember]
        public Activity Family { get; set; }

        /// <summary>
        /// Promocode used
        /// </summary>
        [DataMember]
        public string PromoCode { get; set; }

        /// <summary>
        /// Set to True if the service can be used as a try-me-free
        /// </summary>
        [DataMember]
        public bool TryMeFree { get; set; }

        /// <summary>
        /// Vacancy Control
        /// </summary>
        [DataMember]
        public bool VacancyControl { get; set; }

        /// <summary>
        /// Form
        /// </summary>
        [DataMember]
        public int? FormId { get; set; }

        /// <summary>
        /// Mandatory Form Switch
        /// </summary>
        [DataMember]
        public bool MandatoryForm { get; set; }

        /// <summary>
        /// Flag comprovativo na publicação
        /// </summary>
        [DataMember]
        public bool Published { get; set; }

        /// <summary>
        /// Flag comprovativo que se trata de um copy de algo
        /// </summary>
        [DataMember]
        public bool HasCopy { get; set; }

        /// <summary>
        /// Filter
        /// </summary>
        [DataMember]
        public string Filter { get; set; }

        /// <summary>
        /// Evaluation of the service
        /// </summary>
        [DataMember]
        public string EvaluationCode { get; set; }

        /// <summary>
        /// The centers of the service
        /// </summary>
        [DataMember]
        public List<Center> Center { get; set; }

        /// <summary>
        /// The translations for the service
        /// </summary>
        [DataMember]

        public List<ActivityTranslation> Translations { get; set; }

        /// <summary>
        /// The images of the service
        /// </summary>
        [DataMember]
        public List<ActivityImage> Images { get; set; }
    }
}
