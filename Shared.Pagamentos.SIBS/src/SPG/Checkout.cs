/*
 * Declares the shared JSON data types for payment requests, responses and notifications, plus the
 * string constant sets that limit some of their values. Every class uses opt-in serialization, so
 * only members marked with JsonProperty are written, and null members are dropped. Some setters
 * validate their input: Transaction.PaymentMethod filters against Constants.PaymentMethods, and
 * Schedule.Interval ignores values missing from Constants.ScheduleIntervals, so invalid input is
 * discarded rather than raising an error. Non-nullable int, bool and decimal members are always
 * written, even when never set, because the null rule only removes nulls.
 */
using Newtonsoft.Json;
using Shared.Pagamentos.SIBS.SPG;
using Shared.Pagamentos.SIBS.SPG.Checkout;
using Shared.Pagamentos.SIBS.SPG.Recurring;
using System;
using System.Linq;

namespace Shared.Pagamentos.SIBS.SPG
{
    /// <summary>
    /// Lists of allowed values read by the validating setters below. Each list is filled from the
    /// matching string class when Constants is first used, so a new value added to PaymentMethod or
    /// ScheduleInterval is rejected by those setters until it is also added here.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Quoting the separators makes them literal, so the output does not depend on the current
        /// culture's date and time separators. fff gives three-digit milliseconds and zzz a signed
        /// hours:minutes offset. ToSIBSTimeStamp repeats this pattern as its own literal rather
        /// than reading this field, so a change here must be made in both places.
        /// </summary>
        public static string SIBS_DATETIME_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz";

        /// <summary>
        /// Only membership matters: the Transaction.PaymentMethod setter keeps the entries found
        /// here.
        /// </summary>
        public static string[] PaymentMethods = new[]
        {
            PaymentMethod.Card,
            PaymentMethod.MBWay,
            PaymentMethod.Reference,
            PaymentMethod.Mandate
        };

        /// <summary>
        /// Membership list for the Schedule.Interval setter, holding the seven strings from DAILY
        /// to ANNUAL.
        /// </summary>
        public static string[] ScheduleIntervals = new[]
        {
            ScheduleInterval.Dayly,
            ScheduleInterval.Weekly,
            ScheduleInterval.BeWeekly,
            ScheduleInterval.Monthly,
            ScheduleInterval.Quarterly,
            ScheduleInterval.Semiannual,
            ScheduleInterval.Annual
        };
    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Customer
    {
        [JsonProperty(PropertyName = "customerInfo")]
        public CustomerInfo CustomerInfo { get; set; }
        [JsonProperty(PropertyName = "extendedInfo")]
        public ExtendedInfo[] ExtendedInfo { get; set; }


    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CustomerInfo
    {
        [JsonProperty(PropertyName = "customerName")]
        public string CustomerName { get; set; }
        [JsonProperty(PropertyName = "customerEmail")]
        public string CustomerEmail { get; set; }
        [JsonProperty(PropertyName = "shippingAddress")]
        public Address ShippingAddress { get; set; }
        [JsonProperty(PropertyName = "billingAddress")]
        public Address BillingAddress { get; set; }
        /// <summary>
        /// Nullable, so an unset value drops the key from the JSON instead of sending false.
        /// </summary>
        [JsonProperty(PropertyName = "billingAddressSameAsShippingAddress")]
        public bool? BillingAddressSameAsShippingAddress { get; set; }

    }

    /// <summary>
    /// Payload of ActionResponse: a URL plus an array of name/data Parameter pairs.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Data
    {
        [JsonProperty(PropertyName = "url")]
        public string Url { get; set; }
        [JsonProperty(PropertyName = "params")]
        public Parameter[] Parameters { get; set; }

    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Execution
    {
        /// <summary>
        /// Kept as raw strings and never parsed here, so callers that need DateTime values must
        /// parse them themselves.
        /// </summary>
        [JsonProperty(PropertyName = "startTime")]
        public string StartTime { get; set; }
        [JsonProperty(PropertyName = "endTime")]
        public string EndTime { get; set; }

    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ExtendedInfo
    {
        [JsonProperty(PropertyName = "key")]
        public string Key { get; set; }
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Merchant
    {
        /// <summary>
        /// A plain int, so terminalId is always written, as 0 when unset; the class-level null rule
        /// cannot drop it.
        /// </summary>
        [JsonProperty(PropertyName = "terminalId")]
        public int TerminalId { get; set; }

        [JsonProperty(PropertyName = "channel")]
        public string Channel { get; set; }
        [JsonProperty(PropertyName = "merchantTransactionId")]
        public string MerchantTransactionId { get; set; }
        /// <summary>
        /// Repeats the null-dropping rule that is already set on the class, so removing only one of
        /// the two attributes changes nothing.
        /// </summary>
        [JsonProperty(PropertyName = "transactionDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string TransactionDescription { get; set; }

    }
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MerchantTransaction
    {
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "amountQualifier")]
        public string AmountQualifier { get; set; }

    }

    /// <summary>
    /// Incoming notification that combines the return status, payment status and method strings,
    /// amount, merchant, payment type, IDs and a Mandate from the Recurring namespace.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Notification
    {
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
        [JsonProperty(PropertyName = "paymentStatus")]
        public string PaymentStatus { get; set; }
        [JsonProperty(PropertyName = "paymentMethod")]
        public string PaymentMethod { get; set; }
        [JsonProperty(PropertyName = "transactionID")]
        public string TransactionID { get; set; }
        [JsonProperty(PropertyName = "amount")]
        public Amount Amount { get; set; }
        [JsonProperty(PropertyName = "merchant")]
        public Merchant Merchant { get; set; }
        [JsonProperty(PropertyName = "paymentType")]
        public string PaymentType { get; set; }
        [JsonProperty(PropertyName = "notificationID")]
        public string NotificationID { get; set; }
        [JsonProperty(PropertyName = "mandate")]
        public Mandate Mandate { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Parameter
    {
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "data")]
        public string Data { get; set; }
    }

    /// <summary>
    /// Upper-case wire strings for payment methods, exposed as get-only properties so callers
    /// cannot reassign them.
    /// </summary>
    public static class PaymentMethod
    {
        public static string Card { get { return "CARD"; } }
        public static string MBWay { get { return "MBWAY"; } }
        public static string Reference { get { return "REFERENCE"; } }
        public static string Mandate { get { return "MANDATE"; } }
    }

    /// <summary>
    /// Mixed-case values, unlike the upper-case method and interval strings, so an ordinal
    /// comparison with a response's PaymentStatus must match this casing exactly.
    /// </summary>
    public static class PaymentStatus
    {
        public static string Success { get { return "Success"; } }
        public static string Partial { get { return "Partial"; } }
        public static string Declined { get { return "Declined"; } }
        public static string InProcessing { get { return "InProcessing"; } }
        public static string Pending { get { return "Pending"; } }
        public static string Timeout { get { return "Timeout"; } }
        public static string Error { get { return "Error"; } }
    }
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class PaymentTokenItem
    {
        [JsonProperty(PropertyName = "tokenType")]
        public string TokenType { get; set; }
        /// <summary>
        /// Maps the JSON key value; code that reads it in C# must use the member name valuealue.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        public string valuealue { get; set; }

    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class RecurringTransactionInput
    {
        [JsonProperty(PropertyName = "validityDate")]
        public string ValidityDate { get; set; }
        /// <summary>
        /// Starts as DEFAULT through its backing field, so the key is written even if never
        /// assigned, and is dropped only when set to null.
        /// </summary>
        [JsonProperty(PropertyName = "amountQualifier")]
        public string AmountQualifier { get { return amountQualifier; } set { amountQualifier = value; } }
        string amountQualifier = "DEFAULT";
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Retry
    {
        /// <summary>
        /// A plain int, so counter is always written, as 0 when unset.
        /// </summary>
        [JsonProperty(PropertyName = "counter")]
        public int Counter { get; set; }

    }

    /// <summary>
    /// Outcome block that every response class here declares as ReturnStatus. statusCode is a
    /// string, so codes are compared as text.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ReturnStatus
    {
        [JsonProperty(PropertyName = "statusCode")]
        public string StatusCode { get; set; }
        [JsonProperty(PropertyName = "statusMsg")]
        public string StatusMsg { get; set; }
        [JsonProperty(PropertyName = "statusDescription")]
        public string StatusDescription { get; set; }
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }

    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Schedule
    {
        [JsonProperty(PropertyName = "initialDate")]
        public string InitialDate { get; set; }
        [JsonProperty(PropertyName = "finalDate")]
        public string FinalDate { get; set; }
        /// <summary>
        /// Values missing from Constants.ScheduleIntervals are discarded and the previous value is
        /// kept. Contains is case-sensitive, so "monthly" leaves DAILY in place while "MONTHLY" is
        /// stored. Null also leaves the value unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "interval")]
        public string Interval { get { return interval; } set { if (Constants.ScheduleIntervals.Contains(value)) interval = value; } }
        /// <summary>
        /// Defaults to DAILY, so a Schedule always writes an interval even when none is assigned.
        /// </summary>
        string interval = ScheduleInterval.Dayly;

    }
    /// <summary>
    /// Wire strings that Constants.ScheduleIntervals collects; a new interval must be added in both
    /// places before Schedule accepts it.
    /// </summary>
    public static class ScheduleInterval
    {
        public static string Dayly { get { return "DAILY"; } }
        public static string Weekly { get { return "WEEKLY"; } }
        public static string BeWeekly { get { return "BIWEEKLY"; } }
        public static string Monthly { get { return "MONTHLY"; } }
        public static string Quarterly { get { return "QUARTERLY"; } }
        public static string Semiannual { get { return "SEMIANNUAL"; } }
        public static string Annual { get { return "ANNUAL"; } }
    }
    /// <summary>
    /// Card token details as received; the masked number and expiry are kept as unparsed strings.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Token
    {
        [JsonProperty(PropertyName = "tokenName")]
        public string TokenName { get; set; }
        [JsonProperty(PropertyName = "tokenType")]
        public string TokenType { get; set; }
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
        [JsonProperty(PropertyName = "maskedPAN")]
        public string MaskedPAN { get; set; }
        [JsonProperty(PropertyName = "expireDate")]
        public string ExpireDate { get; set; }

    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Tokenisation
    {
        [JsonProperty(PropertyName = "tokenisationRequest")]
        public TokenisationRequest TokenisationRequest { get; set; }
        [JsonProperty(PropertyName = "paymentTokens")]
        public PaymentTokenItem[] PaymentTokens { get; set; }


    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TokenisationRequest
    {
        /// <summary>
        /// A plain bool, so tokeniseCard is always written, as false when unset.
        /// </summary>
        [JsonProperty(PropertyName = "tokeniseCard")]
        public bool TokeniseCard { get; set; }

    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Transaction
    {
        /// <summary>
        /// Plain string; ToSIBSTimeStamp produces text in the pattern of
        /// Constants.SIBS_DATETIME_FORMAT.
        /// </summary>
        [JsonProperty(PropertyName = "transactionTimestamp")]
        public string TransactionTimestamp { get; set; }
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
        /// <summary>
        /// A plain bool, so moto is always written, as false unless set.
        /// </summary>
        [JsonProperty(PropertyName = "moto")]
        public bool Moto { get; set; }
        [JsonProperty(PropertyName = "paymentType")]
        public string PaymentType { get; set; }
        [JsonProperty(PropertyName = "paymentMethod")]
        public string[] PaymentMethod
        {
            get
            {
                return paymentMethod;
            }
            // Keeps only the entries found in Constants.PaymentMethods, preserving their order and
            // any duplicates: { "CARD", "card", "MBWAY" } becomes { "CARD", "MBWAY" }. Null input
            // leaves the previous value, but input with no valid entries stores an empty array,
            // which is still written as [].
            set
            {
                if (value != null)
                {
                    paymentMethod = value.Where(e => Constants.PaymentMethods.Contains(e)).ToArray();
                }
            }
        }

        /// <summary>
        /// Defaults to REFERENCE only, so a Transaction whose PaymentMethod is never assigned still
        /// sends ["REFERENCE"]. SPG.PaymentMethod is qualified because inside this class the name
        /// PaymentMethod refers to the property.
        /// </summary>
        string[] paymentMethod = new[] { SPG.PaymentMethod.Reference };

        [JsonProperty(PropertyName = "amount")]
        public Amount Amount { get; set; }
        [JsonProperty(PropertyName = "paymentReference")]
        public PaymentReference PaymentReference { get; set; }

    }
    /// <summary>
    /// A status query result that combines merchant, amount, status, token and execution details;
    /// it implements IReturnStatus like the other response classes here.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TransactionStatus : IReturnStatus
    {
        [JsonProperty(PropertyName = "merchant")]
        public Merchant Merchant { get; set; }
        [JsonProperty(PropertyName = "transactionID")]
        public string TransactionID { get; set; }
        [JsonProperty(PropertyName = "amount")]
        public Amount Amount { get; set; }
        [JsonProperty(PropertyName = "paymentType")]
        public string PaymentType { get; set; }
        [JsonProperty(PropertyName = "paymentStatus")]
        public string PaymentStatus { get; set; }
        [JsonProperty(PropertyName = "token")]
        public Token Token { get; set; }
        [JsonProperty(PropertyName = "paymentMethod")]
        public string PaymentMethod { get; set; }
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }

    }


}
