/*
 * Declares the contract for an MB reference provider. It exposes the provider and a template
 * request for each operation. It has methods to create or delete a reference, list details, and
 * check, handle and finish notifications. CheckNotification and HandleNotification take different
 * request types but return the same MBNotificationResultObject.
 */
using System.Collections.Generic;
using Shared.Pagamentos.PagamentosInterfaces;

namespace Shared.Pagamentos.Interfaces
{
	public interface IMBPaymentsReferenceRequest
	{
		MBPaymentProvider MBPaymentProvider { get; }
		MBReferenceRequestObject MBBaseRequest { get; }
		MBReferenceDeleteObject MBBaseDelete { get; }
		MBNotificationObject MBBaseNotification { get; }
		MBCheckNotificationObject MBBaseCheckNotification { get; }
		MBNotificationFinishObject MBBaseNotificationFinish { get; }
		MBListRequestObject MBBaseListRequest { get; }

		MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request);
		/// <summary>
		/// Shares its request and result types with GetMBReference, so callers can swap between the
		/// two without any conversion.
		/// </summary>
		MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request);
		MBNotificationResultObject CheckNotification(MBCheckNotificationObject request);
		List<MBListRequestResultObject> GetDetails(MBListRequestObject request);
		MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request);
		MBNotificationResultObject HandleNotification(MBNotificationObject request);
		void FinishNotification(MBNotificationFinishObject request);
	}
}
