/*
 * Data contract for one occurrence of a schedule. It holds dates and hours, a DayOfWeek, capacity
 * and enrollment counts for the current and next season, booking state flags, several ids, a
 * free-use value and the user's UserClassInfo. All properties are serialized, and none is
 * computed.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class ScheduleDetail
    {
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public Guid HodId { get; set; }

		[DataMember]
		public Guid? TaxId { get; set; }

		[DataMember]
		public DateTime? FromDate { get; set; }

		[DataMember]
		public DateTime? ToDate { get; set; }

		/// <summary>
		/// FromHour/ToHour and From/Until are four separate string members; nothing here derives
		/// one pair from the other.
		/// </summary>
		[DataMember]
		public string FromHour { get; set; }

		[DataMember]
		public string ToHour { get; set; }

		[DataMember]
		public string From { get; set; }

		[DataMember]
		public string Until { get; set; }

		[DataMember]
		public string FacilityName { get; set; }

		[DataMember]
		public DayOfWeek WeekDay { get; set; }

		[DataMember]
		public int MaximumCheckin { get; set; }

		[DataMember]
		public int MaxEnrollments { get; set; }

		[DataMember]
		public int NumberOfEnrollmentsCurrentSeason { get; set; }

		[DataMember]
		public int NumberOfEnrollmentsNextSeason { get; set; }

		[DataMember]
		public bool CanSchedule { get; set; }

		[DataMember]
		public bool Scheduled { get; set; }

		[DataMember]
		public bool Reserved { get; set; }

		[DataMember]
		public bool Closed { get; set; }

		[DataMember]
		public Guid? MovId { get; set; }

		[DataMember]
		public int Vacancy { get; set; }

		[DataMember]
		public int ThorId { get; set; }

		[DataMember]
		public DateTime? StartCheckinDate { get; set; }

		[DataMember]
		public Guid? TmpInsId { get; set; }

		/// <summary>
		/// UserClassInfo also has a decimal FreeUseValue; the two are separate values.
		/// </summary>
		[DataMember]
		public decimal FreeUseValue { get; set; }

		[DataMember]
		public UserClassInfo UserClassInfo { get; set; }

	}
}
