/*
 * Holds one poccentroscusto record with two strings, cc_codigo and cc_descricao, and optional
 * insert and modify stamps; it declares no references to other types.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class poccentroscusto
    {
        public string cc_codigo { get; set; }
        public string cc_descricao { get; set; }
        public Nullable<System.Guid> cc_opinsert { get; set; }
        public Nullable<System.DateTime> cc_dtinsert { get; set; }
        public Nullable<System.Guid> cc_opmodified { get; set; }
        public Nullable<System.DateTime> cc_dtmodified { get; set; }
    }
}
