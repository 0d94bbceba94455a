/*
 * Holds one line of a document: a Guid cde_id, many nullable numbers and strings, and the line's
 * order field cde_nordem. It links to two spodocumentos_master references and four spodescontos
 * references, and to spoinscricoes and spoiva. Its six collections are pre-filled by the
 * constructor. The class also refers to itself through one collection and one single reference.
 * Every property is plain storage, so amounts such as cde_valordesconto are not computed from
 * cde_punit or cde_quant here.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_detalhe
    {
        /// <summary>
        /// All six collections, including the self-typed spodocumentos_detalhe1, start as empty
        /// HashSets. Unless Equals is overridden elsewhere in the partial class, membership is by
        /// reference.
        /// </summary>
        public spodocumentos_detalhe()
        {
            this.spodocumentos_desdobramento = new HashSet<spodocumentos_desdobramento>();
            this.spodocumentos_desdobramento1 = new HashSet<spodocumentos_desdobramento>();
            this.spodocumentos_detalhe1 = new HashSet<spodocumentos_detalhe>();
            this.spodocumentos_justificacao = new HashSet<spodocumentos_justificacao>();
            this.spopontos = new HashSet<spopontos>();
            this.sposigma = new HashSet<sposigma>();
        }
    
        /// <summary>
        /// cde_id is a non-nullable Guid, so a new instance holds the default value until assigned.
        /// </summary>
        public System.Guid cde_id { get; set; }
        public Nullable<bool> cde_E13 { get; set; }
        public Nullable<int> cde_Linha { get; set; }
        public Nullable<int> cde_PontosRecom { get; set; }
        public Nullable<int> cde_PontosRecom_OrigemTipo { get; set; }
        /// <summary>
        /// cde_cdeid is a nullable Guid, the same type as cde_id, and may be null. It is stored
        /// apart from the spodocumentos_detalhe2 reference.
        /// </summary>
        public Nullable<System.Guid> cde_cdeid { get; set; }
        public string cde_centro { get; set; }
        public string cde_codtd { get; set; }
        public Nullable<int> cde_codti { get; set; }
        /// <summary>
        /// Four codes follow (cde_descod, cde_desfamcod, cde_desprocod, cde_desqtcod), each a
        /// nullable int, and most have a nullable decimal ending in perc nearby. The class keeps no
        /// rule between a code and its decimal.
        /// </summary>
        public Nullable<int> cde_descod { get; set; }
        public string cde_descricao { get; set; }
        public string cde_descricao2 { get; set; }
        public Nullable<int> cde_desfamcod { get; set; }
        public Nullable<decimal> cde_desfamperc { get; set; }
        public Nullable<decimal> cde_desperc { get; set; }
        public Nullable<int> cde_desprocod { get; set; }
        public Nullable<decimal> cde_desproperc { get; set; }
        public Nullable<int> cde_desqtcod { get; set; }
        public Nullable<decimal> cde_desqtperc { get; set; }
        public Nullable<int> cde_empid { get; set; }
        public string cde_estcentro { get; set; }
        public string cde_estcodtd { get; set; }
        public Nullable<int> cde_estempid { get; set; }
        public Nullable<int> cde_estnumero { get; set; }
        public string cde_idexterno { get; set; }
        public Nullable<System.Guid> cde_insid { get; set; }
        /// <summary>
        /// cde_nordem is a plain int, unlike most numbers here, so it reads zero rather than null
        /// until set.
        /// </summary>
        public int cde_nordem { get; set; }
        public Nullable<int> cde_nsessoes { get; set; }
        public Nullable<int> cde_numero { get; set; }
        public string cde_obs { get; set; }
        public Nullable<decimal> cde_perciva { get; set; }
        public Nullable<decimal> cde_punit { get; set; }
        public string cde_q { get; set; }
        public Nullable<decimal> cde_quant { get; set; }
        public Nullable<int> cde_reserveidrp { get; set; }
        public Nullable<decimal> cde_valordesconto { get; set; }
        public Nullable<decimal> cde_valordescquant { get; set; }
        public Nullable<decimal> cde_valormulta { get; set; }
    
        /// <summary>
        /// Four references of the same type spodescontos, told apart only by suffix. Each starts
        /// null and may hold a different object.
        /// </summary>
        public virtual spodescontos spodescontos { get; set; }
        public virtual spodescontos spodescontos1 { get; set; }
        public virtual spodescontos spodescontos2 { get; set; }
        public virtual spodescontos spodescontos3 { get; set; }
        /// <summary>
        /// Two separate collections of spodocumentos_desdobramento. An item added to one does not
        /// appear in the other.
        /// </summary>
        public virtual ICollection<spodocumentos_desdobramento> spodocumentos_desdobramento { get; set; }
        public virtual ICollection<spodocumentos_desdobramento> spodocumentos_desdobramento1 { get; set; }
        /// <summary>
        /// The self-typed links are spodocumentos_detalhe1, a collection, and
        /// spodocumentos_detalhe2, a single reference. These auto-properties do not keep them
        /// consistent with each other.
        /// </summary>
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe1 { get; set; }
        public virtual spodocumentos_detalhe spodocumentos_detalhe2 { get; set; }
        public virtual ICollection<spodocumentos_justificacao> spodocumentos_justificacao { get; set; }
        /// <summary>
        /// Two separate references to spodocumentos_master. spodocumentos_master itself has two
        /// collections of this type, spodocumentos_detalhe and spodocumentos_detalhe1.
        /// </summary>
        public virtual spodocumentos_master spodocumentos_master { get; set; }
        public virtual spodocumentos_master spodocumentos_master1 { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spoiva spoiva { get; set; }
        public virtual ICollection<spopontos> spopontos { get; set; }
        public virtual ICollection<sposigma> sposigma { get; set; }
    }
}
