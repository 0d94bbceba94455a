/*
 * Ties a required schedule Guid to an int acbh_cinid, with nullable audit fields and a master
 * navigation. It holds a collection of spoinshorarios rows, which the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoacrescimosabatimentos_horarios
    {
        public spoacrescimosabatimentos_horarios()
        {
            this.spoinshorarios = new HashSet<spoinshorarios>();
        }

        public System.Guid acbh_id { get; set; }
        public int acbh_cinid { get; set; }
        /// <summary>
        /// This is a non-nullable Guid, so it cannot be null, unlike the audit fields below it.
        /// </summary>
        public System.Guid acbh_homid { get; set; }
        public Nullable<System.Guid> acbh_opinsert { get; set; }
        public Nullable<System.DateTime> acbh_dtinsert { get; set; }
        public Nullable<System.Guid> acbh_opmodified { get; set; }
        public Nullable<System.DateTime> acbh_dtmodified { get; set; }

        public virtual ICollection<spoinshorarios> spoinshorarios { get; set; }
        public virtual spoacrescimosabatimentos_master spoacrescimosabatimentos_master { get; set; }
    }
}
