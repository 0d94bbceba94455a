/*
 * Declares a Visa contract with two template request objects, plus methods for submitting a
 * request and querying operation status.
 */
namespace Shared.Pagamentos.Interfaces
{
	public interface IVisaPaymentsReferenceRequest
	{
		VisaRequestObject VisaBaseRequest { get; }
		VisaOperationstatusObject VisaBaseOperationResult { get; }
		VisaRequestResultObject GetVisaRequest(VisaRequestObject request);
		VisaOperationstatusResultObject GetVisaOperationStatus(VisaOperationstatusObject request);
	}
}
