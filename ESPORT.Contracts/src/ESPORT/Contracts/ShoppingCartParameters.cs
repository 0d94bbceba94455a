/*
 * Request contracts for building a shopping cart. ShoppingCartInputParameters is the root: it
 * picks a cart type and session, sets inclusion flags, and holds collections of line items for
 * tickets, activities, debts, reservations, services and vouchers, each with its own item type.
 * Most item types repeat a tail of billing date, free-use amount and caller context, so each line
 * carries its own pricing inputs. Dates and hours are plain strings, and nothing here parses or
 * checks their format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
    /// <summary>
    /// One ticket line; Id is a non-nullable int, so when it is omitted it deserializes to 0.
    /// </summary>
    [DataContract]
    public class ShoppingCartTicketInputParameters
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string OldDate { get; set; }

        [DataMember]
        public string StartDate { get; set; }

        /// <summary>
        /// Nullable counts let an omitted quantity or seat be told apart from an explicit zero.
        /// </summary>
        [DataMember]
        public int? Quantity { get; set; }

        [DataMember]
        public int? Seat { get; set; }

        [DataMember]
        public short? AppType { get; set; }

        [DataMember]
        public int? DeviceId { get; set; }

        [DataMember]
        public string Language { get; set; }
    }

    /// <summary>
    /// One activity line; unlike the ticket line it has a time window, a billing date, a center, an
    /// optional voucher and free-use amount, and a schedule list with its type.
    /// </summary>
    [DataContract]
    public class ShoppingCartActivityInputParameters
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string StartDate { get; set; }

        [DataMember]
        public string FromHour { get; set; }

        [DataMember]
        public string ToHour { get; set; }

        [DataMember]
        public string BillDate { get; set; }

        /// <summary>
        /// CenterId is text here, while the ids of the line items themselves are int or Guid.
        /// </summary>
        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public decimal? FreeUseValue { get; set; }

        [DataMember]
        public int? VoucherCode { get; set; }

        /// <summary>
        /// The list may be null when the request does not send it.
        /// </summary>
        [DataMember]
        public List<Schedule> Schedules { get; set; }

        [DataMember]
        public ScheduleTypes ScheduleType { get; set; }

        [DataMember]
        public short? AppType { get; set; }
        
        [DataMember]
        public int? DeviceId { get; set; }

        [DataMember]
        public string Language { get; set; }
    }

    /// <summary>
    /// One debt line keyed by a non-nullable Guid, so unlike the other line types its Id cannot be
    /// sent as null.
    /// </summary>
    [DataContract]
    public class DebtInputParameters
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string BillDate { get; set; }

        [DataMember]
        public decimal? FreeUseValue { get; set; }

        [DataMember]
        public short? AppType { get; set; }

        [DataMember]
        public int? DeviceId { get; set; }

        [DataMember]
        public string Language { get; set; }
    }

    [DataContract]
    public class ShoppingCartInputParameters : GeneralInputParameters
    {
        [DataMember]
        public ShoppingCartTypes Type { get; set; }

        [DataMember]
        public string NewSessionId { get; set; }

        /// <summary>
        /// Initialized to true, so an instance created in code includes tax images, and likewise
        /// payment periods, unless told otherwise.
        /// </summary>
        [DataMember]
        public bool IncludeTaxImages { get; set; } = true;

        /// <summary>
        /// Nullable, so a request can leave it unset rather than false.
        /// </summary>
        [DataMember]
        public bool? PayDebts { get; set; }

        [DataMember]
        public Guid? FamilyPersonId { get; set; }

        [DataMember]
        public bool IncludePaymentPeriods { get; set; } = true;

        [DataMember]
        public string DebtDate { get; set; }

        [DataMember]
        public bool CheckForExpiredCarts { get; set; }

        /// <summary>
        /// No DataMember Name is given, so these lists serialize under their lowercase property
        /// names ticket, activity and debts.
        /// </summary>
        [DataMember]
        public IEnumerable<ShoppingCartTicketInputParameters> ticket { get; set; }

        [DataMember]
        public IEnumerable<ShoppingCartActivityInputParameters> activity { get; set; }

        [DataMember]
        public IEnumerable<DebtInputParameters> debts { get; set; }

        /// <summary>
        /// Carries UserDebts objects directly, alongside the id-based debts lines above.
        /// </summary>
        [DataMember]
        public IEnumerable<UserDebts> UserDebts { get; set; }

        [DataMember]
        public IEnumerable<ShoppingCartReservationInputParameters> Reservations { get; set; }

        [DataMember]
        public IEnumerable<ShoppingCartServiceInputParameters> Services { get; set; }

        [DataMember]
        public IEnumerable<ShoppingCartVoucherInputParameters> Vouchers { get; set; }
    }

    /// <summary>
    /// Reservation line; it extends GeneralInputParameters like the root, so each item can carry
    /// the base fields itself, and it adds an EmailMinutesBefore count, a SendEmailTo recipient and
    /// a RecId.
    /// </summary>
    [DataContract]
    public class ShoppingCartReservationInputParameters : GeneralInputParameters
    {
        [DataMember]
        public Guid? Id { get; set; }

        [DataMember]
        public string StartDate { get; set; }

        [DataMember]
        public string FromHour { get; set; }

        [DataMember]
        public string ToHour { get; set; }

        [DataMember]
        public string BillDate { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public int? EmailMinutesBefore { get; set; }

        [DataMember]
        public int? VoucherCode { get; set; }

        [DataMember]
        public string SendEmailTo { get; set; }

        [DataMember]
        public decimal? FreeUseValue { get; set; }

        [DataMember]
        public Guid? RecId { get; set; }

        [DataMember]
        public List<Schedule> Schedules { get; set; }

        [DataMember]
        public ScheduleTypes ScheduleType { get; set; }
    }

    /// <summary>
    /// Service line; same shape as a reservation but with TaxId and ProfId in place of RecId, and
    /// without ScheduleType.
    /// </summary>
    [DataContract]
    public class ShoppingCartServiceInputParameters : GeneralInputParameters
    {
        [DataMember]
        public Guid? Id { get; set; }

        [DataMember]
        public string StartDate { get; set; }

        [DataMember]
        public string FromHour { get; set; }

        [DataMember]
        public string ToHour { get; set; }

        [DataMember]
        public string BillDate { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public int? EmailMinutesBefore { get; set; }

        [DataMember]
        public int? VoucherCode { get; set; }

        [DataMember]
        public string SendEmailTo { get; set; }

        [DataMember]
        public decimal? FreeUseValue { get; set; }

        [DataMember]
        public Guid? TaxId { get; set; }

        [DataMember]
        public Guid? ProfId { get; set; }

        [DataMember]
        public List<Schedule> Schedules { get; set; }
    }

    /// <summary>
    /// Voucher line; every identifier is optional, whether Id, the VouId and VoiId ints or the two
    /// external id strings.
    /// </summary>
    [DataContract]
    public class ShoppingCartVoucherInputParameters : GeneralInputParameters
    {
        [DataMember]
        public Guid? Id { get; set; }

        [DataMember]
        public int? VouId { get; set; }

        [DataMember]
        public int? VoiId { get; set; }

        [DataMember]
        public string ExternalId { get; set; }

        [DataMember]
        public string VoiExternalId { get; set; }

        [DataMember]
        public string BillDate { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public string SendEmailTo { get; set; }

        [DataMember]
        public decimal? FreeUseValue { get; set; }
    }
}
