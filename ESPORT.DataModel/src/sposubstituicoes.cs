/*
 * Records one substitution on a date, sub_dataaula, naming who is replaced and who replaces them,
 * each side by both a schedule-detail id and an individual id. It also holds a supervisor, a
 * status flag and insert stamps, with no modify stamps. The four navigation properties form two
 * same-type pairs told apart only by their suffix.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class sposubstituicoes
    {
        public int sub_id { get; set; }
        public Nullable<bool> sub_status { get; set; }
        public Nullable<System.Guid> sub_hodid_substituido { get; set; }
        public Nullable<System.Guid> sub_hodid_substitui { get; set; }
        public Nullable<System.Guid> sub_indid_substituido { get; set; }
        public Nullable<System.Guid> sub_indid_substitui { get; set; }
        public Nullable<System.DateTime> sub_dataaula { get; set; }
        public Nullable<System.Guid> sub_indid_supervisor { get; set; }
        public Nullable<System.Guid> sub_opinsert { get; set; }
        public Nullable<System.DateTime> sub_dtinsert { get; set; }
    
        public virtual spohorarios_detalhe spohorarios_detalhe { get; set; }
        public virtual spohorarios_detalhe spohorarios_detalhe1 { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
    }
}
