/*
 * Serializable access-control snapshot holding people counts, an hour count, a list of unnamed
 * (DateTime, int) pairs and a LastUpdate kept as a string rather than a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AccessControl
    {
        [DataMember]
        public int PeopleInside { get; set; }
        [DataMember]
        public int PeopleUntilNow { get; set; }
        [DataMember]
        public int HourCount { get; set; }

        /// <summary>
        /// The tuple elements have no names, so consumers read them as Item1 and Item2.
        /// </summary>
        [DataMember]
        public List<(DateTime, int)> EntryHours { get; set; }
        [DataMember]
        public string LastUpdate { get; set; }
    }
}
