/*
 * Declares the contract for a DD payment provider. It pairs each operation with a request type:
 * mandate create and cancel, capture, capture details, refund, listing and notifications. Each
 * operation also has a matching read-only template request property. HandleNotification returns a
 * result object, while FinishNotification returns nothing, so finishing reports back only through
 * its request object.
 */
using Shared.Pagamentos.PagamentosInterfaces;

namespace Shared.Pagamentos.Interfaces
{
	public interface IDDPaymentsRequest
	{
		DDPaymentProvider DDPaymentProvider { get; }
		DDMandateRequestObject DDBaseMandate { get; }
		DDMandateCancelRequestObject DDBaseCancel { get; }
		DDCaptureRequestObject DDBaseCapture { get; }
		DDCaptureDetailsRequestObject DDBaseCaptureDetails { get; }
		DDRefundRequestObject DDBaseRefund { get; }
		DDListRequestObject DDBaseList { get; }
		DDNotificationObject DDBaseNotification { get; }
		DDNotificationFinishObject DDBaseNotificationFinish { get; }
		DDMandateRequestResultObject CreateDDMandate(DDMandateRequestObject request);
		DDMandateCancelResultObject CancelDDMandate(DDMandateCancelRequestObject request);
		DDCaptureResultObject CaptureDD(DDCaptureRequestObject request);
		DDRefundResultObject RefundDD(DDRefundRequestObject request);
		DDCaptureDetailsResultObject CaptureDetailsDD(DDCaptureDetailsRequestObject request);
		/// <summary>
		/// Unlike the other operations, listing returns a list of result rows rather than a single
		/// result object.
		/// </summary>
		System.Collections.Generic.List<DDListRequestResultObject> GetDetails(DDListRequestObject request);
		DDNotificationResultObject HandleNotification(DDNotificationObject request);
		void FinishNotification(DDNotificationFinishObject request);
	}
}
