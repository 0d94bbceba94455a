/*
 * Carries one indicator reading with its unit, optional bounds and timestamp, keyed by a string
 * center id and an IndicatorType.
 */
using ESPORT.Enums;
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class IndicatorMeasurment {
        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public IndicatorType IndType { get; set; }

        [DataMember]
        public decimal? Value { get; set; }

        [DataMember]
        public string Unit { get; set; }

        /// <summary>
        /// MinValue and MaxValue are public fields, not properties; [DataMember] still serializes
        /// them.
        /// </summary>
        [DataMember]
        public decimal? MinValue;

        [DataMember]
        public decimal? MaxValue;

        [DataMember]
        public DateTime? Timestamp { get; set; }
    }
}
