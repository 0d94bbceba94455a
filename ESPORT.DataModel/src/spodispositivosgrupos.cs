/*
 * Holds a named device group. It collects its devices, occupancy rows and spopandemiadispositivos
 * rows in sets that the constructor starts empty.
 */
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class spodispositivosgrupos
    {
        /// <summary>
        /// All three collections start empty, so a new group reports zero devices rather than null.
        /// </summary>
        public spodispositivosgrupos()
        {
            this.spodispositivos = new HashSet<spodispositivos>();
            this.spomovlotacao = new HashSet<spomovlotacao>();
            this.spopandemiadispositivos = new HashSet<spopandemiadispositivos>();
        }
    
        public int dgr_id { get; set; }
        public string dgr_descricao { get; set; }
    
        public virtual ICollection<spodispositivos> spodispositivos { get; set; }
        public virtual ICollection<spomovlotacao> spomovlotacao { get; set; }
        public virtual ICollection<spopandemiadispositivos> spopandemiadispositivos { get; set; }
    }
}
