/*
 * Groups the answers and uploaded files that share one rma_id. Both sets start empty, so they can
 * be enumerated at once.
 */
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class frmrespostas_master
    {
        public frmrespostas_master()
        {
            this.frmrespostas = new HashSet<frmrespostas>();
            this.frmrespostas_blobs = new HashSet<frmrespostas_blobs>();
        }
    
        public int rma_id { get; set; }
    
        public virtual ICollection<frmrespostas> frmrespostas { get; set; }
        public virtual ICollection<frmrespostas_blobs> frmrespostas_blobs { get; set; }
    }
}
