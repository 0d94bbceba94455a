/*
 * Defines the MBWay mandate request and result types, a mandate record, and extensions that turn
 * mandate enums into wire strings. The request and result inherit all the reference fields and add
 * mandate identifiers. The result can carry a sequence of MBWayMandate records.
 */
namespace Shared.Pagamentos.Interfaces
{
	public class MBWayMandateRequestObject : MBWayReferenceRequestObject
	{
		public MandateType MandateType { get; set; }
		public string MandateId { get; set; }
		public string TransactionId { get; set; }
	}
	public class MBWayMandateRequestResultObject : MBWayReferenceRequestResultObject
	{
		public string MandateId { get; set; }
		/// <summary>
		/// This stays null unless it is assigned, so readers of a result should check it before
		/// enumerating.
		/// </summary>
		public System.Collections.Generic.IEnumerable<MBWayMandate> Mandates { get; set; }
	}
	public class MBWayMandate
	{
		public MandateType MandateType { get; set; }
		public MandateStatus MandateStatus { get; set; }
		public string MandateId { get; set; }
		public string CustomerName { get; set; }
		public string AliasMBWAY { get; set; }
		public System.DateTime? MandateExpirationDate { get; set; }
		public string TransactionId { get; set; }
	}
	public static class MandateTypeExtensions
	{
		/// <summary>
		/// MaximumPayments and Permanent share the value of SUBSCRIPTION and therefore return
		/// "SUBSCRIPTION". Any cast value other than 0 or 1, for example (MandateType)5, returns
		/// "UNDEFINED".
		/// </summary>
		public static string GetDescription(this MandateType me)
		{
			switch (me)
			{
				case MandateType.SUBSCRIPTION:
					return "SUBSCRIPTION";
				case MandateType.ONECLICK:
					return "ONECLICK";
				default:
					return "UNDEFINED";
			}
		}
	}
	/// <summary>
	/// Maps each mandate status to its wire name. A value outside the enum yields "UNKNOWN".
	/// </summary>
	public static class MandateStatusExtensions
	{
		/// <summary>
		/// The aliases Active and Valid equal ACTV, Expired equals EXPR and Deactivated equals
		/// CNCL, so they return "ACTV", "EXPR" and "CNCL".
		/// </summary>
		public static string GetDescription(this MandateStatus ms)
		{
			switch (ms)
			{
				case MandateStatus.UNKNOWN:
					return "UNKNOWN";
				case MandateStatus.ACTV:
					return "ACTV";
				case MandateStatus.CNCL:
					return "CNCL";
				case MandateStatus.EXPR:
					return "EXPR";
				case MandateStatus.SSPN:
					return "SSPN";
				case MandateStatus.CRTN:
					return "CRTN";
				case MandateStatus.RCTV:
					return "RCTV";
				default:
					return "UNKNOWN";
			}
		}
	}
}
