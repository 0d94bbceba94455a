/*
 * Describes one center as a plain data contract with no logic. It covers id, description, type and
 * hierarchy level, address and contact fields, coordinates, and opening and closing dates and
 * hours. It also holds manager details, free-text extras, a profile string and a nested Project
 * object.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class UserCenter
    {
        [DataMember]
        public string CenId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public Nullable<int> HierarchyLevel { get; set; }
        /// <summary>
        /// CEN_SIBSIDCRED keeps its upper-case property name as its serialized name, so renaming
        /// the property changes the wire name.
        /// </summary>
        [DataMember]
        public string CEN_SIBSIDCRED { get; set; } = null;
        [DataMember]
        public Nullable<Guid> AssidGestor { get; set; } = null;
        [DataMember]
        public string Initials { get; set; } = null;
        /// <summary>
        /// Latitude and Longitude are decimal?, so both are null until set, and no coordinate range
        /// is checked here.
        /// </summary>
        [DataMember]
        public Nullable<decimal> Latitude { get; set; } = null;
        [DataMember]
        public Nullable<decimal> Longitude { get; set; } = null;
        /// <summary>
        /// Opening and Closing are DateTime?, separate from the int OpeningHour and ClosingHour
        /// members below; nothing here links the two pairs.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> Opening { get; set; } = null;
        [DataMember]
        public Nullable<DateTime> Closing { get; set; } = null;
        [DataMember]
        public string CodCnt { get; set; } = null;
        [DataMember]
        public string CntCusProv { get; set; } = null;
        [DataMember]
        public string Address1 { get; set; } = null;
        [DataMember]
        public string Address2 { get; set; } = null;
        [DataMember]
        public string ZipCode { get; set; } = null;
        [DataMember]
        public string Email { get; set; } = null;
        [DataMember]
        public string Email1 { get; set; } = null;
        [DataMember] 
        public string Phone1 { get; set; } = null;
        [DataMember] 
        public string Phone2 { get; set; } = null;
        [DataMember] 
        public string Website { get; set; } = null;
        [DataMember]
        public string Observations { get; set; }
        [DataMember]
        public string Additional1 { get; set; }
        [DataMember]
        public string Additional2 { get; set; }
        [DataMember]
        public string Additional3 { get; set; }
        [DataMember]
        public string SignManName { get; set; }
        [DataMember]
        public string EmailManager { get; set; }
        [DataMember]
        public Nullable<bool> SelfService { get; set; }
        /// <summary>
        /// OpeningHour and ClosingHour are non-nullable ints with no range check, so an unset value
        /// cannot be told apart from 0.
        /// </summary>
        [DataMember]
        public int OpeningHour { get; set; }
        [DataMember]
        public int ClosingHour { get; set; }
        [DataMember]
        public string Profile { get; set; }
        /// <summary>
        /// Project nests a Project object serialized inline; it has no initializer, so it is null
        /// unless set.
        /// </summary>
        [DataMember]
        public Project Project { get; set; }
    }
}
