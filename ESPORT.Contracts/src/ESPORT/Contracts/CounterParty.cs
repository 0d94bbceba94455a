using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	/// <summary>
	/// Data contract for the other party of a fee (the entity it belongs to).
	/// </summary>
	[DataContract]
	public class CounterParty
	{
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Description { get; set; }
	}
}
