/*
 * Request contract for shopping-cart calls that carries, on top of the shared input parameters,
 * cart filters, client contact details and the items involved. Each item kind (ticket, debt,
 * reservation, service) comes both as a single member and as a list. Nullable members mean "not
 * given", while plain bools arrive as false when omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
    /// <summary>
    /// A null Status leaves the shopping status unset, unlike a non-nullable enum.
    /// </summary>
    [DataContract]
    public class UserShoppingInputParameters : GeneralInputParameters
    {
        [DataMember]
        public ShoppingCartStatus? Status { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public int? Id { get; set; }

        /// <summary>
        /// Data member names are case-sensitive, so Id and id are two separate wire keys, each
        /// nullable on its own.
        /// </summary>
        [DataMember]
        public int? id { get; set; }

        [DataMember]
        public Guid? u_id { get; set; }

        /// <summary>
        /// A plain bool, so a request that omits it arrives as false.
        /// </summary>
        [DataMember]
        public bool LoadShoppingCart { get; set; }

        [DataMember]
        public int? InstallationCode { get; set; }

        [DataMember]
        public string EnrollmentCode { get; set; }

        [DataMember]
        public User CurrentUser { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string ClientEmail { get; set; }

        [DataMember]
        public string ClientPhone { get; set; }

        [DataMember]
        public string ReclectorId { get; set; }

        [DataMember]
        public string VisaCheckoutCallId { get; set; }

        /// <summary>
        /// Null means the caller gave no value, which is not the same as an explicit false.
        /// </summary>
        [DataMember]
        public bool? IsDebt { get; set; }

        [DataMember]
        public bool? IsTicket { get; set; }

        /// <summary>
        /// The single item and the list are separate members, and this contract does not tie one to
        /// the other.
        /// </summary>
        [DataMember]
        public ShoppingCartTicketItem Ticket { get; set; }

        [DataMember]
        public List<ShoppingCartTicketItem> Tickets { get; set; }

        [DataMember]
        public ShoppingCartDebtItem Debt { get; set; }

        [DataMember]
        public List<ShoppingCartDebtItem> Debts { get; set; }

        [DataMember]
        public ShoppingCartReservationItem Reservation { get; set; }

        [DataMember]
        public List<ShoppingCartReservationItem> Reservations { get; set; }

        [DataMember]
        public ShoppingCartServiceItem Service { get; set; }

        [DataMember]
        public List<ShoppingCartServiceItem> Services { get; set; }

        [DataMember]
        public DebtDataPaymentMethod DebtDataPaymentMethod { get; set; }
    }
}
