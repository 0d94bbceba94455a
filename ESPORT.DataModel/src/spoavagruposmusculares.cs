/*
 * Muscle-group lookup with a description, a nullable status flag and audit fields, plus two
 * spoindusers navigations. Its spoavaexercicios collection starts empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoavagruposmusculares
    {
        public spoavagruposmusculares()
        {
            // Starting the set empty lets exercises be added to a new group at once.
            this.spoavaexercicios = new HashSet<spoavaexercicios>();
        }

        public int gmu_id { get; set; }
        public string gmu_descricao { get; set; }
        public Nullable<bool> gmu_status { get; set; }
        public Nullable<System.Guid> gmu_opinsert { get; set; }
        public Nullable<System.DateTime> gmu_dtinsert { get; set; }
        public Nullable<System.Guid> gmu_opmodified { get; set; }
        public Nullable<System.DateTime> gmu_dtmodified { get; set; }

        public virtual ICollection<spoavaexercicios> spoavaexercicios { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
