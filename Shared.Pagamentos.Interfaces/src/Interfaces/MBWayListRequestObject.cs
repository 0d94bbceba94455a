/*
 * Defines the query passed to the MBWay GetDetails call and the per-row result it returns. The
 * query groups credentials by name prefix and adds a date range, a day limit and filter flags.
 * Each result row carries entity, reference, amounts, status and a timestamp.
 */
using System;

namespace Shared.Pagamentos.Interfaces
{
	public class MBWayListRequestObject
	{
		public string RequestUrl { get; set; }
		public string EasypayV1_CIN { get; set; }
		public string EasypayV1_UserID { get; set; }
		public string EasypayV1_Entity { get; set; }
		public string EasypayV1_Password { get; set; }
		public string EasypayV2_AccountId { get; set; }
		public string EasypayV2_ApiKey { get; set; }
		public string MEO_AuthorizationHeader { get; set; }
		public int MaximoDias { get; set; }
		public bool HasList { get; set; }
		public bool OnlyPaid { get; set; }
		/// <summary>
		/// Nothing here assigns defaults, so StartDate and EndDate stay at DateTime.MinValue unless
		/// they are set.
		/// </summary>
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
	}

	public class MBWayListRequestResultObject
	{
		public string Entity { get; set; }
		public string Reference { get; set; }
		public decimal Value { get; set; }
		public decimal Taxed { get; set; }
		public string ProviderID { get; set; }
		public string OrderID { get; set; }
		public int Status { get; set; }
		public DateTime Data { get; set; }
	}
}
