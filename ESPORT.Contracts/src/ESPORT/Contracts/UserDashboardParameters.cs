using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Groups each dashboard query's parameters in one request. It does not inherit
    /// GeneralInputParameters; the shared values travel in CommonInputParameters instead.
    /// </summary>
    [DataContract]
    public class UserDashboardParameters
    {
        [DataMember]
        public UserShoppingInputParameters UserShoppingInputParameters { get; set; }

        [DataMember]
        public UserAccessInputParameters UserAccessInputParameters { get; set; }

        [DataMember]
        public GeneralInputParameters CommonInputParameters { get; set; }

        [DataMember]
        public UserVouchersInputParameters UserVouchersInputParameters { get; set; }

        [DataMember]
        public GroupClassScheduleInputParameters GroupClassScheduleInputParameters { get; set; }

        [DataMember]
        public CheckinInputParameters CheckinInputParameters { get; set; }

        [DataMember]
        public FinancialInputParameters FinancialInputParameters { get; set; }

        [DataMember]
        public RecurringPaymentsInputParameters RecurringPaymentsInputParameters { get; set; }

        /// <summary>
        /// Means if conf Is ‘user dont want to receive communications from our brand partners <> 1’
        /// </summary>
        public string Conf3070 { get; set; }

        /// <summary>
        /// Means if conf Is ‘user dont want to receive communications from our brand partners regarding products or services of interest to me <> 1’
        /// </summary>
        public string Conf4300 { get; set; }
    }
}
