/*
 * Data class with an int key, a non-nullable int, a nullable status flag and references to one
 * sposegmentos and one spotaxas object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotaxsegmentos
    {
        public int txs_id { get; set; }
        /// <summary>
        /// txs_segid cannot be null, but the sposegmentos reference beside it can.
        /// </summary>
        public int txs_segid { get; set; }
        public Nullable<bool> txs_status { get; set; }
    
        public virtual sposegmentos sposegmentos { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
