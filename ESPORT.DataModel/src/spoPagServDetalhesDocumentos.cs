/*
 * Links one spoPagServEmissoesDetalhes row to one spodocumentos_master row, identified by the four
 * cma columns, through pdoc_psdid, which has the same Guid type as psd_id.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoPagServDetalhesDocumentos
    {
        public int pdoc_id { get; set; }
        public Nullable<System.Guid> pdoc_psdid { get; set; }
        public string pdoc_cmacentro { get; set; }
        public string pdoc_cmacodtd { get; set; }
        public int pdoc_cmaempid { get; set; }
        public int pdoc_cmanumero { get; set; }
    
        public virtual spodocumentos_master spodocumentos_master { get; set; }
        public virtual spoPagServEmissoesDetalhes spoPagServEmissoesDetalhes { get; set; }
    }
}
