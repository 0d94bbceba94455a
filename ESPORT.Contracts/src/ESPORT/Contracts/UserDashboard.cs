/*
 * Bundles several result sets into one response: collections of shoppings, activities,
 * reservations, services, vouchers, schedules and check-ins, plus single subscription, financial
 * and recurring-payment objects.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace ESPORT.Contracts {
    [DataContract]
    public class UserDashboard {
        /// <summary>
        /// Each member is set independently and stays null when not filled or not sent, so every
        /// one must be checked before use.
        /// </summary>
        [DataMember]
        public IEnumerable<UserShopping> UserShoppings { get; set; }

        [DataMember]
        public UserSubscriptionsInfo UserSubscriptions { get; set; }

        [DataMember]
        public IEnumerable<UserActivities> UserActivities { get; set; }

        [DataMember]
        public IEnumerable<UserReservations> UserReservations { get; set; }

        [DataMember]
        public IEnumerable<UserServices> UserServices { get; set; }

        [DataMember]
        public IEnumerable<UserVoucher> UserVoucher { get; set; }

        [DataMember]
        public IEnumerable<Schedule> Schedules { get; set; }

        [DataMember]
        public IEnumerable<Checkin> Checkins { get; set; }

        [DataMember]
        public Financial Financial { get; set; }

        [DataMember]
        public RecurringPaymentsResult RecurringPayments { get; set; }
    }
}
