/*
 * Data contract for an event's capacity on a date, with the maximum capacity and current
 * occupation each nullable.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class EventCapacity
	{
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public DateTime? Date { get; set; }

		[DataMember]
		public int? MaxCapacity { get; set; }

		[DataMember]
		public int? CurrentOcupation { get; set; }
	}
}
