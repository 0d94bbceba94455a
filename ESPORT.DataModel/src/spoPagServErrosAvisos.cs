/*
 * Holds one message row keyed by the string pea_id, with a description, a resource key and an int
 * level, and lists the detail rows that refer to it.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoPagServErrosAvisos
    {
        public spoPagServErrosAvisos()
        {
            this.spoPagServEmissoesDetalhes = new HashSet<spoPagServEmissoesDetalhes>();
        }
    
        public string pea_id { get; set; }
        public string pea_descricao { get; set; }
        public string pea_chaverecurso { get; set; }
        public int pea_nivel { get; set; }
        public Nullable<bool> pea_exclui { get; set; }
    
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
    }
}
