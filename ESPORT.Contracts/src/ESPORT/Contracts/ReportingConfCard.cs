/*
 * Holds one record under rcd_ names: an int id starting at 0, three nullable ints, four strings
 * and a modified timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ReportingConfCard
    {
        [DataMember]
        public int rcd_id { get; set; } = 0;
        [DataMember]
        public Nullable<int> rcd_rcid { get; set; } = null;
        [DataMember]
        public Nullable<int> rcd_idcartao { get; set; } = null;
        [DataMember]
        public Nullable<int> rcd_ordem { get; set; } = null;
        /// <summary>
        /// rcd_opcoes and rcd_campos are plain strings, so any structure inside them is left to the
        /// code that writes and parses them.
        /// </summary>
        [DataMember] 
        public string rcd_opcoes { get; set; } = null;
        [DataMember] 
        public string rcd_campos { get; set; } = null;  
        [DataMember]
        public Nullable<DateTime> rcd_dtmodified { get; set; } = null;
        [DataMember]
        public string rcd_shared { get; set; } = null;
        [DataMember]
        public string rcd_nomecartao { get; set; } = null;

    }
}
