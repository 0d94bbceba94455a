/*
 * Joins a spocontratosmodelos row to a spoconsentimento row with an order and a status. The class
 * holds plain values and two virtual references, with no logic.
 */
using System;

namespace ESPORT.DataModel
{
    public class spocontratos_consentimentos
    {
        public int coc_id { get; set; }
        public System.Guid coc_conid { get; set; }
        public int coc_consid { get; set; }
        public int coc_ordem { get; set; }
        public Nullable<bool> coc_status { get; set; }
        public Nullable<System.Guid> coc_optmodified { get; set; }
        public Nullable<System.DateTime> coc_dtmodified { get; set; }

        public virtual spoconsentimento spoconsentimento { get; set; }
        public virtual spocontratosmodelos spocontratosmodelos { get; set; }
    }
}
