/*
 * Turns the raw payment records returned by the six-argument GetDetails overload into direct-debit
 * result objects. The string-based overload is queried with the "DD" filter, and each returned
 * record is checked again by its own method field. Matching records are mapped into new objects,
 * and the list is returned in the order the records arrived.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Globalization;
using Shared.Pagamentos.Interfaces;
using Shared.Utils.Utilities;
using Easypay;

namespace Shared.Pagamentos.EasyPay
{
    #region API V2

    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        public List<DDListRequestResultObject> GetDetails(DDListRequestObject request)
        {
            List<DDListRequestResultObject> list = new List<DDListRequestResultObject>();

            var items = GetDetails(request.RequestUrl, request.AccountId, request.ApiKey, request.StartDate, request.EndDate, "DD");
            foreach (dynamic data in items)
            {
                // The null-conditional makes a record with no method yield null, so it is skipped.
                // The comparison ignores case, so both "DD" and "dd" match.
                if (data["method"]?.ToString().ToLower() == "dd")
                {
                    string entity = null, reference = null;
                    // Entity and Reference are never set below, so they stay null in every result.
                    decimal value = new decimal(), fixedFee = new decimal();
                    DateTime date;
                    string providerId, orderID;

                    try { value = Convert.ToDecimal(data["values"]["paid"], CultureInfo.InvariantCulture); }
                    catch { }
                    // Taxed sums fixed_fee, variable_fee and tax. A part that fails to convert is
                    // skipped, so 0.5 + 1.2 with a bad tax gives 1.7.
                    try { fixedFee += Convert.ToDecimal(data["values"]["fixed_fee"], CultureInfo.InvariantCulture); }
                    catch { }
                    try { fixedFee += Convert.ToDecimal(data["values"]["variable_fee"], CultureInfo.InvariantCulture); }
                    catch { }
                    try { fixedFee += Convert.ToDecimal(data["values"]["tax"], CultureInfo.InvariantCulture); }
                    catch { }
                    // The date conversion is not guarded, so a bad date throws out of the whole
                    // method.
                    date = Convert.ToDateTime(data["date"]);
                    providerId = data["document_number"];
                    orderID = data["key"];

                    // Every record added here gets the Entregue status, whatever its own state is.
                    list.Add(new DDListRequestResultObject()
                    {
                        Entity = entity,
                        Reference = reference,
                        Value = value,
                        Taxed = fixedFee,
                        Data = date,
                        ProviderID = providerId,
                        OrderID = orderID,
                        Status = (int)Estado1.Entregue
                    });
                }
            }

            return list;
        }
    }

    #endregion //API V2
}
