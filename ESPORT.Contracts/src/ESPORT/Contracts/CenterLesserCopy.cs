/*
 * Reduced Center data contract with an id, a description, initials and a start and end date.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Center
	{
		[DataMember]
		public string Id { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Initials { get; set; }

		[DataMember]
		public DateTime StartDate { get; set; }

		[DataMember]
		public DateTime EndDate { get; set; }

		/// <summary>
		/// Logo has no [DataMember], so data contract serialization leaves it out.
		/// </summary>
		public byte[] Logo { get; set; }
	}
}
