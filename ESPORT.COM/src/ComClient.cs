/*
 * Builds and sends messages through a ComBox instance. A message body gets its signature,
 * unsubscribe and disclaimer parts merged in, then email and SMS messages are built with
 * CreateMessage, and SendMsg or SendMsgAsync hand them on. Each method creates its own ComBox, so
 * calls share no state. Email bodies pass through AddPartsToMessage before CreateMessage, while
 * SMS bodies are passed through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using eCom.DataContracts;
using eComBox;

namespace ESPORT.COM
{
    public static class ComClient
    {
        /// <summary>
        /// A part replaces its placeholder only when its flag is set and the placeholder is
        /// present. If the flag is set but there is no placeholder, the part is appended after a
        /// &lt;br /&gt;. If the flag is clear, the placeholder text stays in the message. The
        /// unsubscribe link placeholder is rewritten whenever it appears, whatever the flags are.
        /// </summary>
        public static string AddPartsToMessage(string message, bool hasSignature, string signature, bool hasUnsubscribe, string unsubscribe, string unsubscribeLink, string country, string vatNo, string mailTo, bool hasDisclaimer, string disclaimer, bool textVersion)
        {
            if (hasSignature && message.IndexOf("##ASSINATURA##") >= 0)
            {
                message = message.Replace("##ASSINATURA##", signature);
            }
            else
            {
                if (hasSignature) message = message + (("<br />") + (signature));
            }
            if (hasUnsubscribe && message.IndexOf("##UNSUBSCRIBE##") >= 0)
            {
                message = message.Replace("##UNSUBSCRIBE##", unsubscribe);
            }
            else
            {
                if (hasUnsubscribe) message = message + (("<br />") + (unsubscribe));
            }
            if (message.IndexOf("##UNSUBSCRIBE_LINK##") >= 0)
            {
                // The values are concatenated as given, with no encoding. For example, link "u",
                // country "PT", vatNo "1" and mailTo "m" produce
                // "##UNSUBSCRIBE_LINK:u?appid=300&emppais=PT&empnif=1&mail=m##".
                message = message.Replace("##UNSUBSCRIBE_LINK##", (((((((((("##UNSUBSCRIBE_LINK:" + unsubscribeLink) + "?appid=300") + "&emppais=") + country) + "&empnif=") + vatNo) + "&mail=") + mailTo) + "##")));
            }
            if (hasDisclaimer && message.IndexOf("##DISCLAIMER##") >= 0)
            {
                message = message.Replace("##DISCLAIMER##", disclaimer);
            }
            else
            {
                if (hasDisclaimer) message = message + (("<br />") + (disclaimer));
            }
            return message;
        }
        public static ComWebAttachment CreateEmailAttachment(string contentBase64, string fileName, string mimeType)
        {
            ComBox comBox = new ComBox();
            return comBox.CreateAttachment(contentBase64, fileName, mimeType);
        }
        public static ComWebMessage CreateEmailMessage(string from, string to, string subject, string body, string msgId, string msgGroupId, int esclass, int esid, int consid, int prodid, Boolean hasSignature, string signature, string startDate, string endDate, string startHour, string endHour, int priority, string empPais, string empNif, int? empId, string userId, string userName, string entityType, string entityId, List<ComWebAttachment> attchList)
        {
            ComBox comBox = new ComBox();
            double cost = 0.0;
            // Only the signature is merged here, because the unsubscribe and disclaimer flags are
            // false. An ##UNSUBSCRIBE_LINK## placeholder is still rewritten, with the recipient as
            // its mail value.
            string newbody = AddPartsToMessage(body, hasSignature, signature, false, "", "", empPais, empNif, to, false, "", true);
            // Email is sent with the Interativos communication type, and a null empId becomes 0.
            return comBox.CreateMessage(from, to, subject, newbody, esclass, (short)CommTypes.Interativos, msgId, msgGroupId, esid, consid, prodid, cost, startDate, endDate, startHour, endHour, priority, attchList, empPais, empNif, userId, userName, entityType, entityId, empId.GetValueOrDefault());
        }
        public static ComWebMessage CreateSMSMessage(string from, string to, string subject, string body, string msgId, string msgGroupId, int esclass, int esid, int consid, int prodid, string startDate, string endDate, string startHour, string endHour, int priority, string empPais, string empNif, int? empId, string userId, string userName, string entityType, string entityId)
        {
            ComBox comBox = new ComBox();
            double cost = 0.0;
            // SMS uses the Gerais type and no attachments. Unlike the email path, a null message
            // id or group id is replaced with a fresh GUID.
            return comBox.CreateMessage(from, to, subject, body, esclass, (short)CommTypes.Gerais, msgId ?? System.Guid.NewGuid().ToString(), msgGroupId ?? System.Guid.NewGuid().ToString(), esid, consid, prodid, cost, startDate, endDate, startHour, endHour, priority, null, empPais, empNif, userId, userName, entityType, entityId, empId.GetValueOrDefault());
        }
        public static async Task<bool> SendMsgAsync(eCom.DataContracts.ComWebMessage msg)
        {
            ComBox comBox = new ComBox();
            bool ret = false;
            try
            {
                ret = await comBox.SendMessageAsync(msg);
            }
            catch (Exception ex)
            {
                ret = false;
                // The failure is rethrown with the original as its inner exception, so callers get
                // an exception rather than a false result.
                throw new Exception("Error sending message async", ex);
            }
            return ret;
        }
        public static bool SendMsg(eCom.DataContracts.ComWebMessage msg)
        {
            ComBox comBox = new ComBox();
            bool ret = false;
            try
            {
                ret = comBox.SendMessage(msg);
            }
            catch (Exception ex)
            {
                ret = false;
                // As in SendMsgAsync, errors reach the caller wrapped, not as false.
                throw new Exception("Error sending message", ex);
            }
            return ret;
        }
    }
}
