/*
 * Data contract for an event with an optional Guid id, a description and an optional end hour.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Event
    {
		[DataMember]
		public Guid? Id { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public DateTime? EndHour { get; set; }
	}
}
