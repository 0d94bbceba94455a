/*
 * Describes one code with a name and definition, and exposes the centres, payment methods and
 * emission details that point to it. The constructor creates all three collections empty, though
 * the public setters still let a caller assign null.
 */
namespace ESPORT.DataModel
{
    using System.Collections.Generic;
    
    public partial class spoSEPAMotivosCobranca
    {
        public spoSEPAMotivosCobranca()
        {
            this.spocentros = new HashSet<spocentros>();
            this.spomeiospagamento = new HashSet<spomeiospagamento>();
            this.spoSDDEmissoesDetalhes = new HashSet<spoSDDEmissoesDetalhes>();
        }
    
        public string smc_codigo { get; set; }
        public string smc_nome { get; set; }
        public string smc_definicao { get; set; }
    
        public virtual ICollection<spocentros> spocentros { get; set; }
        public virtual ICollection<spomeiospagamento> spomeiospagamento { get; set; }
        public virtual ICollection<spoSDDEmissoesDetalhes> spoSDDEmissoesDetalhes { get; set; }
    }
}
