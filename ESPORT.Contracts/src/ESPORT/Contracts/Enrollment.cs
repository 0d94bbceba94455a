/*
 * Describes one enrollment. It holds a description, Guid links through IndId, ProjectId and CprId,
 * a center id, an optional date, and a renewal count. It also carries a nested Tax object and the
 * IsUl flag with its two amounts.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Enrollment
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public Nullable<Guid> IndId { get; set; }
        [DataMember]
        public Guid? ProjectId { get; set; } = null;
        [DataMember]
        public Guid? CprId { get; set; } = null;
        [DataMember]
        public string CenterId { get; set; } = null;
        [DataMember]
        public DateTime? Date { get; set; } = null;
        /// <summary>
        /// Renewed is a non-nullable short starting at 0, so it always serializes a count.
        /// </summary>
        [DataMember]
        public short Renewed { get; set; } = 0;
        [DataMember]
        public Tax Tax { get; set; }
        [DataMember]
        public bool IsUl { get; set; }
        /// <summary>
        /// MinUlAmount and IncUlAmount are decimal? and start null, and nothing here makes them
        /// depend on IsUl.
        /// </summary>
        [DataMember]
        public decimal? MinUlAmount { get; set; } = null;
        [DataMember]
        public decimal? IncUlAmount { get; set; } = null;
        [DataMember]
        public bool CanEnrollWithSchedules { get; set; } = false;
    }
}
