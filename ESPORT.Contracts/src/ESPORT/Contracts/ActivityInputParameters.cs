/*
 * Request contract for activity queries that adds filters to the shared GeneralInputParameters
 * members; the nullable members stay null when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ActivityInputParameters : GeneralInputParameters
    {
        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public bool? OnlyFavorites { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public int? FamilyId { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public string Filter { get; set; }

        [DataMember]
        public string PromoCode { get; set; }

        /// <summary>
        /// TryMeFree, SegId and FilterBySegment are not nullable, so an omitted value arrives as
        /// false or 0 and cannot be told apart from one sent explicitly.
        /// </summary>
        [DataMember]
        public bool TryMeFree { get; set; }

        [DataMember]
        public int SegId { get; set; }

        [DataMember]
        public bool FilterBySegment { get; set; }
    }
}
