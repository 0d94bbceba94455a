/*
 * Indicator query for a CenterId. DaysBefore is nullable, so null and 0 are separate values.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class IndicatorsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public int? DaysBefore { get; set; }
    }
}
