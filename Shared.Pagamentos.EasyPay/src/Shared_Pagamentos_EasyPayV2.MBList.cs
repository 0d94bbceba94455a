/*
 * Turns the payment list returned by the six-argument GetDetails into MBListRequestResultObject
 * rows, keeping only entries whose method is MB. Each kept entry becomes a row in the Entregue
 * state, with its paid amount, summed fees, date and keys.
 */
using System;
using System.Collections.Generic;
using Shared.Utils.Utilities;
using System.Net.Mail;
using System.Net.Security;
using System.Xml.Serialization;
using Shared.Pagamentos.Interfaces;
using Newtonsoft.Json;
using Easypay;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {

        public List<MBListRequestResultObject> GetDetails(MBListRequestObject request)
        {
            List<MBListRequestResultObject> lres = new List<MBListRequestResultObject>();

            var oList = GetDetails(request.RequestUrl, request.EasypayV2_AccountId, request.EasypayV2_ApiKey, request.StartDate, request.EndDate, "");
            foreach (dynamic I in oList)
            {

                // The null-conditional and ToLower make the match case-insensitive, and entries
                // with no method are skipped.
                if (I["method"]?.ToString().ToLower() == "mb")
                {
                    decimal Amount = 0;
                    try
                    { 
                        // A missing or unparseable paid value leaves Amount at 0. Invariant
                        // culture reads "." as the decimal point.
                        Amount = Convert.ToDecimal(I["values"]["paid"], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }
                    // Each fee part is added in its own try, so a bad part is skipped without
                    // losing the others. For example, fixed 0.50, variable 0.12 and tax 0.14 give
                    // 0.76, or 0.64 if variable_fee is absent.
                    decimal Taxed = 0;
                    try
                    {
                        Taxed += Convert.ToDecimal(I["values"]["fixed_fee"], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }
                    try
                    {
                        Taxed += Convert.ToDecimal(I["values"]["variable_fee"], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }
                    try
                    {
                        Taxed += Convert.ToDecimal(I["values"]["tax"], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }

                    // Unlike the amounts, a bad date is not caught and ends the whole call.
                    DateTime date = Convert.ToDateTime(I["date"]);
                    string ProviderID = I["document_number"];
                    string OrderID = I["key"];
                    lres.Add(new MBListRequestResultObject { Entity = null, Reference = null, Value = Amount, Taxed = Taxed, Data = date, ProviderID = ProviderID, OrderID = OrderID, Status = (int)Estado1.Entregue });
                }
            }

            return lres;
        }
    }
}
