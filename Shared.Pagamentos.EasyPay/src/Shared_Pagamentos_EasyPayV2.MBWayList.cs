/*
 * Fetches the account's transactions for a date range, keeps only those whose method is MB WAY,
 * and maps each one to a result row. For each row, the paid amount and the sum of its fees and tax
 * are read from the transaction's values. Every row is given the status Estado1.Entregue.
 */
using System;
using System.Collections.Generic;
using Shared.Pagamentos;
using Easypay;
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;
using Shared.Utils.Utilities;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        public List<MBWayListRequestResultObject> GetDetails(MBWayListRequestObject request)
        {
             List<MBWayListRequestResultObject> list = new List<MBWayListRequestResultObject>();

            // Delegates the HTTP fetch to the six-argument overload and iterates the dynamic
            // result as a collection of indexable transactions.
            dynamic transactions = GetDetails(request.RequestUrl, request.EasypayV2_AccountId, request.EasypayV2_ApiKey, request.StartDate, request.EndDate, "");

            foreach (dynamic transaction in transactions)
            {
                // A missing method yields null through the null-conditional, which never equals
                // "mbway", so that transaction is skipped.
                if (transaction["method"]?.ToString().ToLower() == "mbway")
                {
                    string Entity = null;
                    string Reference = null;
                    decimal Value = 0;
                    decimal Taxed = 0;

                    // Each amount has its own try, so a missing or non-numeric field stays 0
                    // without blocking the others.
                    try
                    {
                        Value = Convert.ToDecimal(transaction["values"]["paid"], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }
                   
                    try
                    {
                        // Example: fixed_fee 0.07, variable_fee 0.14 and tax 0.05 give Taxed 0.26,
                        // parsed with invariant culture so "0.07" reads as a decimal point.
                        Taxed += Convert.ToDecimal(transaction["values"]["fixed_fee"], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }
                  
                    try
                    {
                        Taxed += Convert.ToDecimal(transaction["values"]["variable_fee"], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }

                    try
                    {
                        Taxed += Convert.ToDecimal(transaction["values"]["tax"], System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }

                    // Not guarded by a try, so a conversion failure here ends the whole call, with
                    // no partial list returned.
                    DateTime Data = Convert.ToDateTime(transaction["date"]);

                    string ProviderID = transaction["payment_id"];
                    string OrderID = null;

                    // Entity, Reference and OrderID stay null.
                    list.Add(new MBWayListRequestResultObject() { Entity = Entity, Reference = Reference, Value = Value, Taxed = Taxed, Data = Data, ProviderID = ProviderID, OrderID = OrderID, Status = (int)Estado1.Entregue });
                }

            }

            return list;
        }


    }
}
