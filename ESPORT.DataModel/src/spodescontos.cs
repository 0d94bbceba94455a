/*
 * Holds one discount definition with its description, a nullable decimal value, two text fields
 * and audit data. Many other entity types refer back to it, so it exposes a large set of virtual
 * collections, often several of the same type, plus two references to user records. The
 * constructor starts every collection as an empty HashSet. The class holds no logic: the meaning
 * of each numbered collection comes from the mapping that fills it, not from anything in this
 * code.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class spodescontos
    {
        /// <summary>
        /// Creates 37 empty sets, one for every collection property declared below, so none of them
        /// is null on a new object. Any collection added to the class needs a matching line here,
        /// or it stays null until something outside the class assigns it.
        /// </summary>
        public spodescontos()
        {
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spoinscricoes1 = new HashSet<spoinscricoes>();
            this.spoinscricoes2 = new HashSet<spoinscricoes>();
            this.spodocumentos_detalhe = new HashSet<spodocumentos_detalhe>();
            this.spodocumentos_detalhe1 = new HashSet<spodocumentos_detalhe>();
            this.spodocumentos_detalhe2 = new HashSet<spodocumentos_detalhe>();
            this.spodocumentos_detalhe3 = new HashSet<spodocumentos_detalhe>();
            this.spodocumentos_justificacao = new HashSet<spodocumentos_justificacao>();
            this.spodocumentos_justificacao1 = new HashSet<spodocumentos_justificacao>();
            this.spodocumentos_justificacao2 = new HashSet<spodocumentos_justificacao>();
            this.spodocumentos_justificacao3 = new HashSet<spodocumentos_justificacao>();
            this.portalpacotes_taxas = new HashSet<portalpacotes_taxas>();
            this.spoespera = new HashSet<spoespera>();
            this.spopromocoes_master = new HashSet<spopromocoes_master>();
            this.spopromocoes_master1 = new HashSet<spopromocoes_master>();
            this.spopromocoes_master2 = new HashSet<spopromocoes_master>();
            this.spopromocoes_master3 = new HashSet<spopromocoes_master>();
            this.spopromocoes_master4 = new HashSet<spopromocoes_master>();
            this.spopromocoes_master5 = new HashSet<spopromocoes_master>();
            this.spopromocoes_master6 = new HashSet<spopromocoes_master>();
            this.spopromocoes_master7 = new HashSet<spopromocoes_master>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias1 = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias2 = new HashSet<spoinscricoestemporarias>();
            this.spopromocoes_detalhe = new HashSet<spopromocoes_detalhe>();
            this.spopromocoes_detalhe1 = new HashSet<spopromocoes_detalhe>();
            this.spopromocoes_detalhe2 = new HashSet<spopromocoes_detalhe>();
            this.spopromocoes_detalhe3 = new HashSet<spopromocoes_detalhe>();
            this.spopromocoes_detalhe4 = new HashSet<spopromocoes_detalhe>();
            this.spopromocoes_detalhe5 = new HashSet<spopromocoes_detalhe>();
            this.spopromocoes_detalhe6 = new HashSet<spopromocoes_detalhe>();
            this.empresa = new HashSet<empresa>();
            this.empresa1 = new HashSet<empresa>();
            this.empresa2 = new HashSet<empresa>();
            this.empresa3 = new HashSet<empresa>();
            this.empresa4 = new HashSet<empresa>();
            this.empresa5 = new HashSet<empresa>();
        }
    
        /// <summary>
        /// The key is an int and has no default beyond zero; nothing here assigns it.
        /// </summary>
        public int des_id { get; set; }
        public string des_descricao { get; set; }
        public Nullable<bool> des_status { get; set; }
        /// <summary>
        /// Stored exactly as given: the class does no range check, rounding or scaling, and null
        /// stays distinct from zero.
        /// </summary>
        public Nullable<decimal> des_percdesc { get; set; }
        public string des_oldcod { get; set; }
        public Nullable<System.Guid> des_opinsert { get; set; }
        public Nullable<System.DateTime> des_dtinsert { get; set; }
        public Nullable<System.Guid> des_opmodified { get; set; }
        public Nullable<System.DateTime> des_dtmodified { get; set; }
        public string des_cntacc { get; set; }
        public string des_cntacd { get; set; }
    
        /// <summary>
        /// Numbered properties of one type (for example spoinscricoes, spoinscricoes1,
        /// spoinscricoes2) are separate collections. The suffix only tells them apart and says
        /// nothing about which foreign key each one follows.
        /// </summary>
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes1 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes2 { get; set; }
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe { get; set; }
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe1 { get; set; }
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe2 { get; set; }
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe3 { get; set; }
        public virtual ICollection<spodocumentos_justificacao> spodocumentos_justificacao { get; set; }
        public virtual ICollection<spodocumentos_justificacao> spodocumentos_justificacao1 { get; set; }
        public virtual ICollection<spodocumentos_justificacao> spodocumentos_justificacao2 { get; set; }
        public virtual ICollection<spodocumentos_justificacao> spodocumentos_justificacao3 { get; set; }
        public virtual ICollection<portalpacotes_taxas> portalpacotes_taxas { get; set; }
        /// <summary>
        /// Two references to spoindusers sit side by side; this class sets neither one, and the
        /// constructor leaves both null.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spoespera> spoespera { get; set; }
        /// <summary>
        /// Eight collections of spopromocoes_master, numbered from none to 7; each one is kept
        /// apart from the others, and an item in one is not added to the rest.
        /// </summary>
        public virtual ICollection<spopromocoes_master> spopromocoes_master { get; set; }
        public virtual ICollection<spopromocoes_master> spopromocoes_master1 { get; set; }
        public virtual ICollection<spopromocoes_master> spopromocoes_master2 { get; set; }
        public virtual ICollection<spopromocoes_master> spopromocoes_master3 { get; set; }
        public virtual ICollection<spopromocoes_master> spopromocoes_master4 { get; set; }
        public virtual ICollection<spopromocoes_master> spopromocoes_master5 { get; set; }
        public virtual ICollection<spopromocoes_master> spopromocoes_master6 { get; set; }
        public virtual ICollection<spopromocoes_master> spopromocoes_master7 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias1 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias2 { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe1 { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe2 { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe3 { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe4 { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe5 { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe6 { get; set; }
        /// <summary>
        /// Six empty empresa sets, each filled on its own; the same empresa object can appear in
        /// more than one of them.
        /// </summary>
        public virtual ICollection<empresa> empresa { get; set; }
        public virtual ICollection<empresa> empresa1 { get; set; }
        public virtual ICollection<empresa> empresa2 { get; set; }
        public virtual ICollection<empresa> empresa3 { get; set; }
        public virtual ICollection<empresa> empresa4 { get; set; }
        public virtual ICollection<empresa> empresa5 { get; set; }
    }
}
