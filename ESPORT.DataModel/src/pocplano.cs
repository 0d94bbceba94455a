/*
 * Holds one pocplano record with two strings, pla_conta and pla_descricao, an optional bool?
 * status and optional insert and modify stamps; it declares no references to other types.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class pocplano
    {
        public string pla_conta { get; set; }
        public string pla_descricao { get; set; }
        public Nullable<bool> pla_status { get; set; }
        public Nullable<System.Guid> pla_opinsert { get; set; }
        public Nullable<System.DateTime> pla_dtinsert { get; set; }
        public Nullable<System.Guid> pla_opmodified { get; set; }
        public Nullable<System.DateTime> pla_dtmodified { get; set; }
    }
}
