/*
 * Holds one record of attempts against an external id, with a try count, the time of the last try,
 * a processed flag and an error text. It has no navigation properties.
 */
using System;

namespace ESPORT.DataModel
{
    public class spocontroloacessosexterno
    {
        public int cae_id { get; set; }
        public Nullable<System.Guid> cae_indid { get; set; }
        /// <summary>
        /// A nullable short, so the count runs up to 32767 and null is distinct from zero.
        /// </summary>
        public Nullable<short> cae_tentativas { get; set; }
        public string cae_externalid { get; set; }
        public Nullable<System.DateTime> cae_ultimatentativa { get; set; }
        public Nullable<bool> cae_processado { get; set; }
        public string cae_errormessage { get; set; }
        public string cae_tipo { get; set; }
    }
}
