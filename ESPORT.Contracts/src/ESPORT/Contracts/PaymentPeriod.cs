/*
 * Data contract that pairs a payment period's description with a non-nullable date.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class PaymentPeriod
	{
		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public DateTime Date { get; set; }
	}
}
