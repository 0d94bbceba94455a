/*
 * Declares the contract for an MBWay provider, covering references, notifications, listing,
 * recurring payments and mandates. It exposes a template request object for each basic operation.
 * The four mandate methods all take MBWayMandateRequestObject and return
 * MBWayMandateRequestResultObject, and both types extend the reference request and result types.
 */
using System.Collections.Generic;
using Shared.Pagamentos.PagamentosInterfaces;

namespace Shared.Pagamentos.Interfaces
{
	public interface IMBWayPaymentsReferenceRequest
	{
		MBWayPaymentProvider MBWayPaymentProvider { get; }
		MBWayReferenceRequestObject MBWayBaseRequest { get; }
		MBWayReferenceDeleteObject MBWayBaseDelete { get; }
		MBWayNotificationObject MBWayBaseNotification { get; }
		MBWayNotificationFinishObject MBWayBaseNotificationFinish { get; }
		MBWayListRequestObject MBWayBaseListRequest { get; }
		MBWayCheckNotificationObject MBWayBaseCheckNotification { get; }
		MBWayReferenceRequestResultObject GetMBWayReference(MBWayReferenceRequestObject request);
		MBWayReferenceRequestResultObject GetMBWayReferenceTest(MBWayReferenceRequestObject request);
		MBWayReferenceDeleteResultObject DeleteMBWayReference(MBWayReferenceDeleteObject request);
		MBWayNotificationResultObject HandleNotification(MBWayNotificationObject request);
		/// <summary>
		/// Returns the same MBWayNotificationResultObject type as HandleNotification, so callers
		/// can read both outcomes through one shape.
		/// </summary>
		MBWayNotificationResultObject CheckNotification(MBWayCheckNotificationObject request);
		MBWayRecurringRequestResultObject CreateMBWayRecurringPayment(MBWayRecurringRequestObject request);
		MBWayMandateRequestResultObject CreateMBWayMandate(MBWayMandateRequestObject request);
		MBWayMandateRequestResultObject InquiryMBWayMandate(MBWayMandateRequestObject request);
		/// <summary>
		/// Returns a single result object, and the listed mandates travel in its Mandates property
		/// rather than in a collection return value.
		/// </summary>
		MBWayMandateRequestResultObject ListMBWayMandates(MBWayMandateRequestObject request);
		MBWayMandateRequestResultObject CancelMBWayMandate(MBWayMandateRequestObject request);
		void FinishNotification(MBWayNotificationFinishObject request);
		List<MBWayListRequestResultObject> GetDetails(MBWayListRequestObject request);
	}
}
