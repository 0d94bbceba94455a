/*
 * Data contract for a payment reference: entity number, reference text, payment limit date, value,
 * SIBSId, provider, payment type and the list of UserDebts it carries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class MBReference
	{
		[DataMember]
		public Guid? Id { get; set; }

		[DataMember]
		public int? Entity { get; set; }	

		[DataMember]
		public string Reference { get; set; }	

		[DataMember]
		public DateTime? PaymentLimitDate { get; set; }

		[DataMember]
		public decimal? Value { get; set; }

		[DataMember]
		public string SIBSId { get; set; }

		[DataMember]
		public string Provider { get; set; }

		/// <summary>
		/// PaymentType is a plain int, not an enum.
		/// </summary>
		[DataMember]
		public int PaymentType { get; set; }

		[DataMember]
		public List<UserDebts> Debts { get; set; }
	}
}
