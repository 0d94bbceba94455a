/*
 * Records web-service calls as WsStat rows through its own AuditDataModel context. CreateWsStat
 * inserts a row with the request details and the current local time, then returns its Id.
 * UpdateWsStat later finds that row by Id and overwrites its state and error. Dispose releases the
 * context.
 */
using System;
using System.Net;
using System.Net.Mail;

using ESPORT.DataModel;
using System.Data.Entity.Validation;
using ESPORT.Contracts;

namespace ESPORT.BLLv3.Audit
{
    public class Audit : IDisposable
    {
        internal readonly AuditDataModel db = new AuditDataModel();

        public int CreateWsStat(short? appId, string appVersion, string action, string userId, string request, int? devId, int? statusCode, string error, bool? existingMember)
        {
            WsStat wsStat = new WsStat
            {
                AppType = appId,
                AppVersion = appVersion,
                DeviceId = devId,
                Name = action,
                UserId = userId,
                Timestamp = DateTime.Now,
                Options = request,
                State = (byte)(statusCode == ((int)HttpStatusCode.OK) ? 0 : 1),
                Error = error,
                ExistingMember = existingMember
            };

            db.WsStats.Add(wsStat);
            db.SaveChanges();

            // Id is read only after SaveChanges, so the caller gets the key as it stands once the
            // row is saved, ready to pass to UpdateWsStat.
            return wsStat.Id;
        }

        public bool UpdateWsStat(int id, int statusCode, string error)
        {
            WsStat wsStat = db.WsStats.Find(id);
            // Only HTTP 200 maps to state 0 and any other code gives 1; for example, 404 gives 1.
            wsStat.State = (byte)(statusCode == ((int)HttpStatusCode.OK) ? 0 : 1);
            wsStat.Error = error;
            
            db.SaveChanges();
           
            return true;
        }

        public void Dispose()
        {
            db?.Dispose();
        }
    }
}
