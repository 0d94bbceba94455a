/*
 * Data class for one row, with an int key, a nullable Guid, three nullable bool flags and one
 * reference to a spoinscricoes object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoinscricoesos
    {
        public int ios_id { get; set; }
        public Nullable<System.Guid> ios_insid { get; set; }
        /// <summary>
        /// These nullable bools have three states, so a caller that tests for true must also decide
        /// how to treat null.
        /// </summary>
        public Nullable<bool> ios_confirmado { get; set; }
        public Nullable<bool> ios_ativo { get; set; }
        public Nullable<bool> ios_considerarmesmoaninscritoemoutraatividade { get; set; }
    
        public virtual spoinscricoes spoinscricoes { get; set; }
    }
}
