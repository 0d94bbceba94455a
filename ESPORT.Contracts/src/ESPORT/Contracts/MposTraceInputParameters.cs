/*
 * Trace of an MPOS card transaction, holding ids, status, amount, bank and card details. TimeStamp
 * is kept as an unparsed string.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class MposTraceInputParameters : GeneralInputParameters
    {
        [DataMember]
        public int? Id { get; set; }

        /// <summary>
        /// Status is a non-nullable short, so an omitted value arrives as 0.
        /// </summary>
        [DataMember]
        public short Status { get; set; }

        [DataMember]
        public string TrxId { get; set; }

        [DataMember]
        public double? Amount { get; set; }

        [DataMember]
        public string SibsId { get; set; }

        [DataMember]
        public string BankInfo { get; set; }

        [DataMember]
        public string CardLabel { get; set; }

        [DataMember]
        public string CardHolder { get; set; }

        [DataMember]
        public string CardPAN { get; set; }

        [DataMember]
        public string TimeStamp { get; set; }
    }
}
