/*
 * Entity for a voucher detail row: an age percentage and a category percentage, a period count,
 * audit dates and operators, and key values, with navigations to one portalpacotes and one
 * spotaxas. vod_vouid is a nullable int, the same type as spovouchers.vou_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spovouchers_details
    {
        public int vod_id { get; set; }
        public Nullable<decimal> vod_ageperc { get; set; }
        public Nullable<decimal> vod_categperc { get; set; }
        public Nullable<System.Guid> vod_cprid { get; set; }
        public Nullable<System.DateTime> vod_dtinsert { get; set; }
        public Nullable<System.DateTime> vod_dtmodified { get; set; }
        public Nullable<System.Guid> vod_opinsert { get; set; }
        public Nullable<System.Guid> vod_opmodified { get; set; }
        public Nullable<int> vod_pacid { get; set; }
        public Nullable<int> vod_periodos { get; set; }
        public Nullable<System.Guid> vod_taxid { get; set; }
        public Nullable<int> vod_vouid { get; set; }
    
        public virtual portalpacotes portalpacotes { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
