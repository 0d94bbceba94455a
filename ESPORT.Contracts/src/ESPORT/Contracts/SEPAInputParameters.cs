/*
 * SEPA request carrying one optional Date, which is null when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class SEPAInputParameters : GeneralInputParameters
    {
        [DataMember]
        public DateTime? Date { get; set; }
    }
}
