/*
 * Checks a payment notification: the header code must equal the expected code, then the JSON body
 * is parsed into a dynamic dictionary and accepted only when status is "success" and type is
 * capture, refund or chargeback, with the last two setting chargeBack. Rejections return false
 * with messages in errMSG or the caught exception.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Shared.Pagamentos.Interfaces;
namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2: IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        public static bool HandleNotification(string body, string HeaderCode, string easypayCode, out string strId, out string orderId, out string errMSG, out Dictionary<string, dynamic> result, out Exception exception, out bool chargeBack)
        {
            // Every out value is set first so each return path, including the catch, leaves them
            // defined.
            strId = orderId = errMSG = null; result = new Dictionary<string, dynamic>(); exception = null; chargeBack = false;

            try
            {

                if (easypayCode != HeaderCode)
                    return false;

                result = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(body);

                // A body without "id" or "key" throws here and ends in the catch.
                strId =  result["id"];
                orderId =  result["key"];

                // For example, status "error" with type "capture" joins all messages, each
                // followed by a newline.
                if (result["status"] != "success" || (result["type"] != "capture" && result["type"] != "refund" && result["type"] != "chargeback"))
                {
                    for (int i = 0; i < result["messages"].Count; i++)
                    {
                        errMSG += result["messages"][i] + Environment.NewLine;
                    }
                    return false;
                }
                if (result["id"] == null)
                {
                    errMSG = result["messages"][0];
                    return false;
                }

                chargeBack = false;
                if (result["type"] == "refund" || result["type"] == "chargeback")
                    chargeBack = true;
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }
    }
}
