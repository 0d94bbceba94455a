/*
 * Data contract for schedule master settings: description, MaxInsc, overbooking, InscEa, a
 * capacity control flag and age limits. Every setting is nullable, so each may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class ScheduleMaster
	{
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public int? MaxInsc { get; set; }

		[DataMember]
		public int? Overbooking { get; set; }

		[DataMember]
		public int? InscEa { get; set; }

		[DataMember]
		public bool? CapacityControl { get; set; }

		[DataMember]
		public int? MinAge { get; set; }

		[DataMember]
		public int? MaxAge { get; set; }
	}
}
