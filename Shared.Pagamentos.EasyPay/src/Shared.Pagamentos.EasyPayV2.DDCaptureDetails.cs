/*
 * Adapts a direct-debit capture-details request object to the ref-parameter overload of
 * CaptureDetailsDD and packs what it returns into a result object. The request supplies the URL,
 * account ID, API key and provider ID, the overload fills the locals, and those are then copied
 * into the result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.Pagamentos.Interfaces;
using Shared.Utils;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        public DDCaptureDetailsResultObject CaptureDetailsDD(DDCaptureDetailsRequestObject request)
        {
            string id, orderId, providerId;
            string status, paymentType, captureDate;
            bool success, chargeBack;
            DDCaptureDetailsResultObject Result = new DDCaptureDetailsResultObject();
            string error;
            Dictionary<string, object> jsonResult;

            // Ref arguments must be definitely assigned before the call, and these defaults become
            // the result's values for anything the overload leaves unset.
            id = "";
            orderId = "";
            providerId = "";
            status = "";
            paymentType = "";
            captureDate = "";
            success = false;
            // chargeBack is filled by the overload but never copied into the result.
            chargeBack = false;
            // Starts null, so ErrorMessage stays null unless the overload writes an error.
            error = null;
            jsonResult = new Dictionary<string, object>();

            // Obter detalhes do pagamento
            CaptureDetailsDD(request.RequestUrl, request.AccountId, request.ApiKey, request.ProviderID, ref id, ref orderId, ref providerId, ref captureDate, ref paymentType, ref status, ref success, ref error, ref jsonResult, ref chargeBack);

            Result.CaptureDate = captureDate;
            Result.Success = success;
            Result.Status = status;

            Result.ID = id;
            Result.OrderID = orderId;
            Result.ProviderID = providerId;

            Result.PaymentType = paymentType;

            Result.JSONResult = jsonResult;
            Result.ErrorMessage = error;

            return Result;
        }
    }
}
