/*
 * Defines the outcome of an MBWay notification check or handling, and the object used to finish a
 * notification. The result collects raw JSON or XML, payment, mandate and amount fields together
 * with success and exception state. The finish object carries credentials, a success flag and two
 * callbacks for closing the notification.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Shared.Pagamentos.Interfaces
{
	public class MBWayNotificationResultObject
	{
		public string Decrypt { get; set; }
		public string Code { get; set; }
		public string Action { get; set; }
		public string AliasMBWay { get; set; }
		public string NotificationID { get; set; }
		public string MandateId { get; set; }
		public string MandateStatus { get; set; }
		public string MandateActionStatus { get; set; }
		public DateTime? MandateExpiration { get; set; }
		public bool IsHandled { get; set; }
		public Dictionary<string,object> JSONResult { get; set; }
		public string ProviderOrderID { get; set; }
		public string PaymentMethod { get; set; }
		public string OrderID { get; set; }
		public XmlDocument XMLResult { get; set; }
		public string Status { get; set; }
		public string Entity { get; set; }
		public string Reference { get; set; }
		/// <summary>
		/// These amounts are nullable, so an absent value stays null. Value below is not nullable
		/// and defaults to 0, so a missing amount there cannot be told apart from zero.
		/// </summary>
		public decimal? ValueFixed { get; set; }
		public decimal? ValueVariable { get; set; }
		public decimal? ValueTax { get; set; }
		public decimal? ValueTransfer { get; set; }
		public Exception exception { get; set; }
		public bool Success { get; set; }
		public string PaymentType { get; set; }
		public decimal Value { get; set; }
		public DateTime? Timestamp { get; set; }
	}

	public class MBWayNotificationFinishObject
	{
		public string CIN { get; set; }
		public string UserID { get; set; }
		public string Password { get; set; }
		public string Doc { get; set; }
		public string Key { get; set; }
		public bool Success { get; set; }
		/// <summary>
		/// Both callbacks are null until they are assigned, and invoking an unassigned delegate
		/// throws NullReferenceException.
		/// </summary>
		public Action<bool> CloseNotification { get; set; }
		public Action<string> CloseXMLNotification { get; set; }
	}
}
