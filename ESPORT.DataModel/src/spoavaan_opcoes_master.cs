/*
 * Top of the option hierarchy: an int id, an optional anom_proid Guid and nullable audit fields.
 * It holds two collections, groups and spoavaliacao_opcoes, both created empty by the constructor.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoavaan_opcoes_master
    {
        public spoavaan_opcoes_master()
        {
            // Creating both sets lets callers add groups or options without a null check.
            this.spoavaan_opcoes_grupos = new HashSet<spoavaan_opcoes_grupos>();
            this.spoavaliacao_opcoes = new HashSet<spoavaliacao_opcoes>();
        }

        public int anom_id { get; set; }
        public Nullable<System.Guid> anom_proid { get; set; }
        public Nullable<System.Guid> anom_opinsert { get; set; }
        public Nullable<System.DateTime> anom_dtinsert { get; set; }
        public Nullable<System.Guid> anom_opmodified { get; set; }
        public Nullable<System.DateTime> anom_dtmodified { get; set; }

        public virtual ICollection<spoavaan_opcoes_grupos> spoavaan_opcoes_grupos { get; set; }
        public virtual ICollection<spoavaliacao_opcoes> spoavaliacao_opcoes { get; set; }
    }
}
