/*
 * Describes one field entry belonging to a spointcnt_tiposlinha, with nullable settings such as
 * ordering, size, format and fixed-content strings. Every property other than cntf_id is nullable,
 * so any of them may be absent.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spointcnt_camposdriver
    {
        public int cntf_id { get; set; }
        public Nullable<int> cntf_cntlid { get; set; }
        public Nullable<int> cntf_ordem { get; set; }
        public Nullable<int> cntf_tamanho { get; set; }
        public string cntf_tipoconteudo { get; set; }
        public string cntf_nomecampo { get; set; }
        public string cntf_formato { get; set; }
        public Nullable<bool> cntf_alinhamento { get; set; }
        public string cntf_caracterdir { get; set; }
        public string cntf_caracteresq { get; set; }
        public string cntf_conteudofixo { get; set; }
        public string cntf_calculo { get; set; }
        public Nullable<System.Guid> cntf_opinsert { get; set; }
        public Nullable<System.DateTime> cntf_dtinsert { get; set; }
        public Nullable<System.Guid> cntf_opmodified { get; set; }
        public Nullable<System.DateTime> cntf_dtmodified { get; set; }
    
        /// <summary>
        /// Single navigation back to the owning spointcnt_tiposlinha, the type that keeps these
        /// entries in its spointcnt_camposdriver collection.
        /// </summary>
        public virtual spointcnt_tiposlinha spointcnt_tiposlinha { get; set; }
    }
}
