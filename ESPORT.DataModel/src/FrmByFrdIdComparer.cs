/*
 * Treats two form-question records as equal when their per_frdid strings match case-insensitively
 * under the invariant culture, so hash-based collections can deduplicate by that key.
 */
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class FrmByFrdIdComparer : IEqualityComparer<frmformularios_perguntas>
    {
        public bool Equals(frmformularios_perguntas one, frmformularios_perguntas two) =>
            System.StringComparer.InvariantCultureIgnoreCase.Equals(one.per_frdid, two.per_frdid);

        /// <summary>
        /// A null per_frdid hashes to 0, which fits Equals treating two null keys as equal.
        /// </summary>
        public int GetHashCode(frmformularios_perguntas item) =>
            item.per_frdid == null ? 0 : System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(item.per_frdid);
        
    }

}
