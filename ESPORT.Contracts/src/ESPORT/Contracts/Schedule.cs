/*
 * Data contract for a schedule of a project at a center. It holds a description, center and
 * professor details flattened into strings, capacity counts, age limits, week days, hours, date
 * ranges, a billing date, a status and its ScheduleDetail entries. The class holds no logic.
 * Vacancy, Capacity, CurrentlyEnrolled, Overbooking and CurrentOccupation are independent fields,
 * and nothing here keeps them consistent with each other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Schedule
	{
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string CenterId { get; set; }

		[DataMember]
		public string CenterDesc { get; set; }

		[DataMember]
		public string CenterInitials { get; set; }

		[DataMember]
		public bool VacancyControl { get; set; }

		[DataMember]
		public int MaximumEnrollments { get; set; }

		/// <summary>
		/// TimesPerWeek is a short, while the other counts are int.
		/// </summary>
		[DataMember]
		public short TimesPerWeek { get; set; }

		[DataMember]
		public int Vacancy { get; set; }

		[DataMember]
		public int Capacity { get; set; }

		[DataMember]
		public int CurrentlyEnrolled { get; set; }

		[DataMember]
		public int Overbooking { get; set; }

		[DataMember]
		public int CurrentOccupation { get; set; }

		[DataMember]
		public ScheduleTypes Type { get; set; }

		[DataMember]
		public Project Project { get; set; }

		[DataMember]
		public List<ScheduleDetail> ScheduleDetail { get; set; }

		[DataMember]
		public Guid? ProfId { get; set; }

		[DataMember]
		public string ProfessorName { get; set; }

		[DataMember]
		public string ProfessorEmail { get; set; }

		[DataMember]
		public string ProfessorCardName { get; set; }

		[DataMember]
		public string ProfessorPhoto { get; set; }

		[DataMember]
		public string FacilityName { get; set; }

		[DataMember]
		public bool CanEnroll { get; set; }

		[DataMember]
		public Guid InshId { get; set; }

		[DataMember]
		public DateTime? FromDate { get; set; }

		[DataMember]
		public DateTime? ToDate { get; set; }

		/// <summary>
		/// The elements are nullable, so the list may hold null entries.
		/// </summary>
		[DataMember]
		public List<DateTime?> UnavailableDates { get; set; }

		[DataMember]
		public int MinimumAge { get; set; }

		[DataMember]
		public int MaximumAge { get; set; }

		/// <summary>
		/// WeekDays holds nullable ints rather than DayOfWeek values, unlike
		/// ScheduleDetail.WeekDay.
		/// </summary>
		[DataMember]
		public List<int?> WeekDays { get; set; }

		/// <summary>
		/// The hours are kept as strings.
		/// </summary>
		[DataMember]
		public string FromHour { get; set; }

		[DataMember]
		public string ToHour { get; set; }

		[DataMember]
		public DateTime? StartDate { get; set; }

		[DataMember]
		public DateTime? EndDate { get; set; }

		[DataMember]
		public DateTime? BillingDate { get; set; }

		[DataMember]
		public bool Status { get; set; }
	}
}
