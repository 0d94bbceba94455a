/*
 * Pairs a center with a project in one flat record. The Cen members and the Pro members sit side
 * by side, with a Guid Id, a bool Status and an optional Order.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class CenterProject
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public bool Status { get; set; }
        /// <summary>
        /// Order is int? and starts null, so a record has no order until one is set; ProId is
        /// nullable too, so the Pro members may all be empty.
        /// </summary>
        [DataMember]
        public Nullable<int> Order { get; set; } = null;
        [DataMember]
        public string CenId { get; set; } = null;
        [DataMember]
        public string CenDesc { get; set; } = null;
        [DataMember]
        public string CenInitials { get; set; } = null;
        [DataMember]
        public Nullable<Guid> ProId { get; set; } = null;
        [DataMember]
        public string ProName { get; set; } = null;
        [DataMember]
        public string ProType { get; set; } = null;
        [DataMember]
        public string ProInitials { get; set; } = null;
        [DataMember]
        public string ProColor { get; set; } = null;
    }
}
