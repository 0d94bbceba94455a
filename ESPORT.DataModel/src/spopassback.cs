/*
 * Ties one spoindividuos row, and optionally one spoinscricoes row, to a date and two bool? flags.
 * spopassback1 and spopassback2 are two single references to other rows of this same class.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spopassback
    {
        public short pbk_id { get; set; }
        public System.Guid pbk_indid { get; set; }
        public Nullable<System.Guid> pbk_insid { get; set; }
        public Nullable<System.DateTime> pbk_data { get; set; }
        public Nullable<bool> pbk_passback { get; set; }
        public Nullable<bool> pbk_passbackacmp { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spopassback spopassback1 { get; set; }
        public virtual spopassback spopassback2 { get; set; }
    }
}
