/*
 * Joins one spocontratosmodelos row to one spocontratos_defartigos row with an order value. The
 * virtual references carry the related objects alongside the raw key values.
 */
using System;

namespace ESPORT.DataModel
{
    public class spocontratos_artigos
    {
        /// <summary>
        /// The key here is an int, while the link to the model in coa_conid is a Guid.
        /// </summary>
        public int coa_id { get; set; }
        public System.Guid coa_conid { get; set; }
        public int coa_artid { get; set; }
        public int coa_ordem { get; set; }
        public Nullable<bool> coa_status { get; set; }
        public Nullable<System.Guid> coa_opmodified { get; set; }
        public Nullable<System.DateTime> coa_dtmodified { get; set; }

        public virtual spocontratos_defartigos spocontratos_defartigos { get; set; }
        public virtual spocontratosmodelos spocontratosmodelos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
    }
}
