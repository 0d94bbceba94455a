/*
 * Data contract that groups a Tax, the Professor serving it, its ScheduleDetail list and an image.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Service
	{
		[DataMember]
		public Tax Tax { get; set; }

		[DataMember]
		public Professor Professional { get; set; }

		[DataMember]
		public List<ScheduleDetail> Schedules { get; set; }

		[DataMember]
		public string Image { get; set; }
	}
}
