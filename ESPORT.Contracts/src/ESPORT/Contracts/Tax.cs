/*
 * Data contract for a priced offer. It holds a description, price and quantity, periodicity and
 * measure unit, age limits, duration, payment method, free-use minimum and increment, VAT and
 * visibility. It also links to a Center, a Project, Schedules, PaymentPeriods, Segments and a
 * CounterParty. Value and UnitValue are Money amounts that sit beside the nullable decimal Price.
 * The class holds no logic.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	[DataContract]
	public class Tax
	{
		[DataMember]
		public Guid Id { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public decimal? Price { get; set; }

		[DataMember]
		public DateTime StartDate { get; set; }

		[DataMember]
		public DateTime EndDate { get; set; }

		[DataMember]
		public decimal? Quantity { get; set; }

		[DataMember]
		public string Periodicity { get; set; }

		/// <summary>
		/// ImageBlob and Image are both serialized, so a tax can carry raw bytes and a string image
		/// at once.
		/// </summary>
		[DataMember]
		public byte[] ImageBlob { get; set; }

		[DataMember]
		public string Image { get; set; }

		[DataMember]
		public string MeasureUnitOfUse { get; set; }

		[DataMember]
		public int NumberOfTimesPerWeek { get; set; }

		[DataMember]
		public int Order { get; set; }

		[DataMember]
		public Guid? Group { get; set; }

		[DataMember]
		public bool HasAgreement { get; set; }
		
		[DataMember]
		public decimal? FreeUseMinimumValue { get; set; }
			
		[DataMember]
		public decimal? FreeUseIncrement { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public int PaymentMethod { get; set; }

		[DataMember]
		public int MinimumAge { get; set; }

		[DataMember]
		public int MaximumAge { get; set; }

		[DataMember]
		public int Duration { get; set; }

		/// <summary>
		/// Ndays and SchMaster have no [DataMember], so data contract serialization leaves them out
		/// and their values are lost when the object is serialized.
		/// </summary>
		public int? Ndays { get; set; }
		public ScheduleMaster SchMaster { get; set; }

		[DataMember]
		public Center Center { get; set; }

		[DataMember]
		public Project Project { get; set; }

		[DataMember]
		public List<Schedule> Schedules { get; set; }

		[DataMember]
		public List<PaymentPeriod> PaymentPeriods { get; set; }

		[DataMember]
		public List<Segment> Segments { get; set; }

		[DataMember]
		public DateTime? ShowFromDate { get; set; }

		/// <summary>
		/// TaxId is separate from Id and is nullable.
		/// </summary>
		[DataMember]
		public Guid? TaxId { get; set; }

		[DataMember]
		public int? TaxFormationId { get; set; }

		[DataMember]
		public string Acronym { get; set; }

		[DataMember]
		public string Subject { get; set; }

		[DataMember]
		public string Code { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Service { get; set; }

		[DataMember]
		public string ServiceType { get; set; }

		[DataMember]
		public decimal? VAT { get; set; }

		[DataMember]
		public bool Visible { get; set; }

		[DataMember]
		public Money Value { get; set; }

		[DataMember]
		public Money UnitValue { get; set; }

		/// <summary>
		/// Period uses the Tax_UnidMed enum, apart from the string Periodicity and
		/// MeasureUnitOfUse.
		/// </summary>
		[DataMember]
		public ESPORT.Enums.Tax_UnidMed Period { get; set; }

		[DataMember]
		public CounterParty CounterParty { get; set; }
	}
}
