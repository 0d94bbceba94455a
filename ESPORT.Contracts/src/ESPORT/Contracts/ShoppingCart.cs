/*
 * Contracts for a shopping cart. The cart holds separate lists of ticket, activity, reservation,
 * service, voucher and debt items, together with totals, a promo code, consent data and an expiry.
 * ShoppingCartItem wraps a single typed entry or a batch of tickets, activities and debts. The
 * classes only hold data for DataContractSerializer, and no member computes totals or checks them
 * against the lists.
 */
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
	/// <summary>
	/// Quantity is a nullable decimal while Value is required. EnrollmentId and EnrollmentPersonId
	/// are non-nullable Guids, so an item with no enrollment carries Guid.Empty rather than null.
	/// </summary>
	[DataContract]
	public class ShoppingCartVoucherItem
	{
		[DataMember]
		public int? VoucherId { get; set; }
		[DataMember]
		public int? VoiId { get; set; }
		[DataMember]
		public string ExternalId { get; set; }
		[DataMember]
		public string VoiExternalId { get; set; }
		[DataMember]
		public string Title { get; set; }
		[DataMember]
		public string Description { get; set; }
		[DataMember]
		public DateTime? BillDate { get; set; }
		[DataMember]
		public DateTime? MaxBillDate { get; set; }
		[DataMember]
		public decimal? Quantity { get; set; }
		[DataMember]
		public decimal Value { get; set; }
		[DataMember]
		public string DebtDescription { get; set; }
		[DataMember]
		public Guid EnrollmentId { get; set; }
		[DataMember]
		public Guid EnrollmentPersonId { get; set; }
		[DataMember]
		public bool EnrollmentCanceled { get; set; }
		[DataMember]
		public DateTime? EnrollmentCanceledDate { get; set; }
		[DataMember]
		public Center Center { get; set; }
		[DataMember]
		public Project Project { get; set; }
		[DataMember]
		public Tax Tax { get; set; }
		[DataMember]
		public ReservationImage Image { get; set; }
	}

	[DataContract]
	public class ShoppingCart
	{
		[DataMember]
		public string Currency { get; set; }
		[DataMember]
		public string CurrencySymbol { get; set; }
		/// <summary>
		/// These decimal totals and the int counts further down are independent auto-properties.
		/// Adding to or removing from the lists does not change them, so any code that edits the
		/// cart must update them itself.
		/// </summary>
		[DataMember]
		public decimal TotalQuantity { get; set; }
		[DataMember]
		public decimal TotalItems { get; set; }
		[DataMember]
		public decimal TotalValue { get; set; }
		[DataMember]
		public DateTime? Expiration { get; set; }
		[DataMember]
		public Boolean Companhion { get; set; }
		[DataMember]
		public bool Updated { get; set; }

		/// <summary>
		/// Every list stays null until assigned. A payload that omits an element deserializes to
		/// null rather than to an empty list.
		/// </summary>
		[DataMember]
		public List<int> ScheduledProcessesIds { get; set; }
		[DataMember]
		public List<ShoppingCartTicketItem> Tickets { get; set; }
		[DataMember]
		public List<ShoppingCartActivityItem> Activities { get; set; }
		[DataMember]
		public List<ShoppingCartReservationItem> Reservations { get; set; }
		[DataMember]
		public List<ShoppingCartServiceItem> Services { get; set; }
		[DataMember]
		public List<ShoppingCartVoucherItem> Vouchers { get; set; }
		[DataMember]
		public List<ShoppingCartDebtItem> Debts { get; set; }

		[DataMember]
		public Guid? Id { get; set; }

		[DataMember]
		public string PromoCode { get; set; }

		[DataMember]
		public bool HasConsents { get; set; }

		[DataMember]
		public DateTime? ConsentsDate { get; set; }

		[DataMember]
		public int? CongelamentoId { get; set; }

		[DataMember]
		public int TotalTickets { get; set; }

		[DataMember]
		public int TotalDebts { get; set; }

		[DataMember]
		public int TotalReservations { get; set; }

		[DataMember]
		public int TotalServices { get; set; }
	}

	[DataContract]
	public class ShoppingCartItem
	{
		[DataMember]
		public string Currency { get; set; }
		[DataMember]
		public string CurrencySymbol { get; set; }
		[DataMember]
		public ShoppingCartItemTypes Type { get; set; }
		[DataMember]
		public ShoppingCartTicketItem Ticket { get; set; }
		[DataMember]
		public ShoppingCartActivityItem Activity { get; set; }

		[DataMember]
		public List<ShoppingCartTicketItem> Tickets { get; set; }

		[DataMember]
		public List<ShoppingCartActivityItem> Activities { get; set; }

		[DataMember]
		public List<ShoppingCartDebtItem> Debts { get; set; }
	}
}
