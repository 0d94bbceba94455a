/*
 * Partial entity class pairing, for each suffix 1a, 1r, 2r and 3r, a nullable int and a nullable
 * Guid column, and holding four spoinscricoes references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao_calendario
    {
        public int aca_id { get; set; }
        public Nullable<int> aca_avaid1a { get; set; }
        public Nullable<int> aca_avaid1r { get; set; }
        public Nullable<int> aca_avaid2r { get; set; }
        public Nullable<int> aca_avaid3r { get; set; }
        public Nullable<System.Guid> aca_insid1a { get; set; }
        public Nullable<System.Guid> aca_insid1r { get; set; }
        public Nullable<System.Guid> aca_insid2r { get; set; }
        public Nullable<System.Guid> aca_insid3r { get; set; }
    
        /// <summary>
        /// Four separate navigations of one type; each maps its own relationship, so loading one
        /// does not fill the others.
        /// </summary>
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spoinscricoes spoinscricoes1 { get; set; }
        public virtual spoinscricoes spoinscricoes2 { get; set; }
        public virtual spoinscricoes spoinscricoes3 { get; set; }
    }
}
