/*
 * Holds an integer-keyed spoepocas row with dates, four nullable integer counts, and string fields
 * paired with epo_inicio and epo_termino.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoepocas
    {
        public int epo_id { get; set; }
        public Nullable<int> epo_diasantinsc { get; set; }
        public Nullable<int> epo_diasantren { get; set; }
        public Nullable<int> epo_diaspostinsc { get; set; }
        public Nullable<int> epo_diaspostren { get; set; }
        public string epo_especial { get; set; }
        public Nullable<System.DateTime> epo_fim { get; set; }
        /// <summary>
        /// epo_inicio is the only non-nullable date. When never set it reads DateTime.MinValue,
        /// while epo_fim and epo_termino read null.
        /// </summary>
        public System.DateTime epo_inicio { get; set; }
        public string epo_inicioParameter { get; set; }
        public Nullable<System.DateTime> epo_termino { get; set; }
        public string epo_terminoParameter { get; set; }
    }
}
