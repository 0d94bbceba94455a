/*
 * Data contract for the slot and status of a check-in. It holds schedule and check-in ids, a date
 * range, the hours as strings, capacity counts, check-in states for the user and a companion, and
 * a ticket.
 */
using System;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
	[DataContract]
	public class CheckinDetail
	{
		[DataMember]
		public Guid? ScheduleId { get; set; }

		[DataMember]
		public Guid? CheckinId { get; set; }

		[DataMember]
		public DateTime? FromDate { get; set; }

		[DataMember]
		public DateTime? ToDate { get; set; }

		[DataMember]
		public DateTime? StartCheckinDate { get; set; }

		/// <summary>
		/// The hours are strings, not times, so callers must do any parsing.
		/// </summary>
		[DataMember]
		public string FromHour { get; set; }

		[DataMember]
		public string ToHour { get; set; }

		[DataMember]
		public int TotalCapacity { get; set; }

		[DataMember]
		public int Available { get; set; }

		[DataMember]
		public int Occupied { get; set; }

		[DataMember]
		public CheckinStatus UserCheckinStatus { get; set; }

		[DataMember]
		public CheckinStatus CompanionCheckinStatus { get; set; }

		[DataMember]
		public string CheckinTicket { get; set; }
	}
}
