/*
 * A flat record of wss_ values with no logic, plus a spoindusers navigation property. Only wss_id
 * is non-nullable, and wss_estado is a nullable byte limited to 0–255.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spowsstat
    {
        public int wss_id { get; set; }
        public string wss_name { get; set; }
        public Nullable<System.DateTime> wss_timestamp { get; set; }
        public Nullable<System.Guid> wss_iduser { get; set; }
        public Nullable<byte> wss_estado { get; set; }
        public string wss_erro { get; set; }
        public string wss_versao { get; set; }
        public string wss_opcoes { get; set; }
        public Nullable<bool> wss_existingmember { get; set; }
        public Nullable<short> wss_appType { get; set; }
        public Nullable<int> wss_deviceId { get; set; }

        /// <summary>
        /// spoindusers starts null, and nothing here ties it to wss_iduser.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
    }
}
