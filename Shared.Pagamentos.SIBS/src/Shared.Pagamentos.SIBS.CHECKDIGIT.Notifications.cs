/*
 * Handles notifications for the check-digit MB provider, whose references exist only locally, not
 * at a gateway. Inquiry therefore throws, and deletion always reports success. The static
 * HandleNotification decrypts the notification and decides success through ref parameters. The
 * instance overload feeds it the request's fields and copies the values into the result.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.SIBS.Utils;

namespace Shared.Pagamentos.SIBS
{
    public partial class Shared_Pagamentos_SIBS_CHECKDIGIT : IMBPaymentsReferenceRequest
    {
        /// <summary>
        /// The reference is made here, not at a gateway, so there is nothing to ask.
        /// </summary>
        public MBNotificationResultObject CheckNotification(MBCheckNotificationObject request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The reference exists only here, so there is nothing to delete at a gateway.
        /// </summary>
        public MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request)
        {
            return new MBReferenceDeleteResultObject { Success = true };
        }

        /// <summary>
        /// Decrypts the payment notification (hex body, key, IV and tag) and reads the reference
        /// paid: Success when it is a payment of this entity's reference.
        /// </summary>
        public static bool HandleNotification(string body, string secret, string iv, string authTag, string entity, ref string decrypt, ref Dictionary<string, dynamic> result, ref string reference, ref decimal value, ref string providerID, ref Exception exception)
        {
            try
            {
                // Key, IV, cipher text and tag are each turned into bytes by ToByteArray and
                // passed in that order. Anything that throws from here on ends the call with false
                // and the exception stored.
                decrypt = NotificationDecryption.Decrypt(ToByteArray(secret), ToByteArray(iv), ToByteArray(body), ToByteArray(authTag));
                result = JsonConvert.DeserializeObject<Dictionary<string, object>>(decrypt);
                // A payload with no "payload" key throws here and gives false. Nested values are
                // reached through dynamic.
                dynamic payload = result["payload"];
                providerID = (string)payload["id"];
                // Spaces are dropped, so "123 456 789" becomes "123456789". A missing value leaves
                // reference as it was.
                try { reference = ((string)payload["resultDetails"]["pmtRef"])?.Replace(" ", ""); } catch { }
                try { value = Convert.ToDecimal((string)payload["amount"], System.Globalization.CultureInfo.InvariantCulture); } catch { }
                // Unlike the optional fields, the result code is read outside a try. A payload
                // without a result therefore ends the whole call with false.
                string code = (string)payload["result"]["code"];
                string paidEntity = null;
                // A missing payee entity isn't treated as a mismatch; the check below accepts it.
                try { paidEntity = (string)payload["resultDetails"]["ptmntEntty"]; } catch { }

                // Success needs all four: type PAYMENT, a code starting "000.", a payee entity
                // that is absent or equal to entity, and a non-blank reference. For example, a
                // code "800.1" gives false even for this entity's reference.
                return (string)result["type"] == "PAYMENT" && code != null && code.StartsWith("000.") && (paidEntity == null || paidEntity == entity) && !string.IsNullOrWhiteSpace(reference);
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public MBNotificationResultObject HandleNotification(MBNotificationObject request)
        {
            var res = new MBNotificationResultObject();
            string decrypt = null, reference = null, providerID = null;
            decimal value = 0;
            Exception exception = null;
            Dictionary<string, object> json = new Dictionary<string, object>();

            // The JSON dictionary starts empty and stays empty when decryption or parsing fails.
            // Entity echoes the request's entity, not the one read from the payload.
            res.Success = HandleNotification(request.Body, request.Secret, request.InitializationVector, request.AuthenticationTag, request.Entity, ref decrypt, ref json, ref reference, ref value, ref providerID, ref exception);
            res.Decrypt = decrypt;
            res.JSONResult = json;
            res.Entity = request.Entity;
            res.Reference = reference;
            res.Value = value;
            res.ProviderOrderID = providerID;
            res.exception = exception;
            return res;
        }

        public static void FinishNotification(bool success)
        {
        }
    }
}
