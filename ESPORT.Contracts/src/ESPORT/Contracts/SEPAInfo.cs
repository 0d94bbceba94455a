/*
 * Carries SEPA figures: a total, a status code, two percentage ints, a start date and a next
 * execution time.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class SEPAInfo
    {
        [DataMember]
        public int Total  { get; set; } = 0;
        /// <summary>
        /// SuccessPercentage has no initializer but, as an int, still starts at 0 like the others;
        /// no range check applies to any of them.
        /// </summary>
        [DataMember]
        public int SuccessPercentage { get; set; }
        [DataMember]
        public int Status { get; set; } = 0;
        [DataMember]
        public Nullable<DateTime> StartDate { get; set; } = null;
        [DataMember]
        public int LastExPercentage { get; set; } = 0;
        [DataMember]
        public Nullable<DateTime> NextExecution { get; set; }= null;
    }
}
