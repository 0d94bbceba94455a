/*
 * Data contract for a check-in that ties together a ScheduleTypes kind, a Project, a User and its
 * CheckinDetail; it holds no logic.
 */
using System;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Checkin
	{
		[DataMember]
		public Guid? Id { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public ScheduleTypes Type { get; set; }

		[DataMember]
		public Project Project { get; set; }

		[DataMember]
		public CheckinDetail CheckinDetail { get; set; }

		[DataMember]
		public User User { get; set; }
	}
}
