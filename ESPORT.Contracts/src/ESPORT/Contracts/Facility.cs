/*
 * Data contract for a facility of a center. It holds the name, durations and increments, taxes,
 * schedules, image and thumbnail, plus flags for evaluation, late payment, use without booking and
 * app access.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Facility
	{
		[DataMember]
		public Guid? Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// CenterId is a string, which matches the string Id of Center.
		/// </summary>
		[DataMember]
		public string CenterId { get; set; }

		[DataMember]
		public string Observations { get; set; }

		[DataMember]
		public int? MinDuration { get; set; }

		[DataMember]
		public int? MaxDuration { get; set; }

		[DataMember]
		public int? Increments { get; set; }

		[DataMember]
		public List<Tax> Taxes { get; set; }

		[DataMember]
		public string Image { get; set; }

		[DataMember]
		public List<ScheduleDetail> Schedules { get; set; }

		[DataMember]
		public bool IsEvaluation { get; set; }

		/// <summary>
		/// FacilityId sits beside Id; both are nullable Guids, and both are serialized.
		/// </summary>
		[DataMember]
		public Guid? FacilityId { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public bool CanBePaidLate { get; set; }

		[DataMember]
		public FileDto Thumb { get; set; }

		[DataMember]
		public bool? IsReadyToUseWithoutBooking { get; set; }

		[DataMember]
		public bool? AppAccess { get; set; }
	}
}
