/*
 * The central record of this group, keyed by a Guid, with text codes, nullable dates, short and
 * bool settings, and 24 collections of related classes, each created empty in the constructor. It
 * also holds seven single references: spoproimages, spotcontratos, spoprodocumentos,
 * spotcertificados, two spoindusers and another spoprojectos, beside a collection of spoprojectos,
 * so instances can link to one another. It has no methods, and every rule about these links lives
 * in the code that fills and reads them.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoprojectos
    {
        /// <summary>
        /// Every collection property gets an empty HashSet here, so a new instance can take items
        /// right away; the setters are public, so a caller can still swap in another collection or
        /// null, and code reading an instance it did not create should not assume non-null.
        /// </summary>
        public spoprojectos()
        {
            this.spocenproj = new HashSet<spocenproj>();
            this.spohorarios_detalhe = new HashSet<spohorarios_detalhe>();
            // spoprojectos does not override Equals or GetHashCode, so this set compares by
            // reference: two separate objects with the same pro_id are both kept.
            this.spoprojectos1 = new HashSet<spoprojectos>();
            this.portalseccoessa = new HashSet<portalseccoessa>();
            this.portalseccoes = new HashSet<portalseccoes>();
            this.sporubricasprojetos = new HashSet<sporubricasprojetos>();
            this.spohonorariosvaloresapagar = new HashSet<spohonorariosvaloresapagar>();
            this.portalpacotes = new HashSet<portalpacotes>();
            this.oliescetarias = new HashSet<oliescetarias>();
            this.spoavaexercicios = new HashSet<spoavaexercicios>();
            this.spoavaliacao_agenda_detalhe = new HashSet<spoavaliacao_agenda_detalhe>();
            this.spoavaliacao_modelo_master = new HashSet<spoavaliacao_modelo_master>();
            this.spoavaliacao_opcoes = new HashSet<spoavaliacao_opcoes>();
            this.spoavatemplate_detalhe = new HashSet<spoavatemplate_detalhe>();
            this.spoavatreinos_detalhe = new HashSet<spoavatreinos_detalhe>();
            this.spodispositivosregras = new HashSet<spodispositivosregras>();
            this.spoexclusoes = new HashSet<spoexclusoes>();
            this.spoindicadorreg = new HashSet<spoindicadorreg>();
            this.spoobjectivos = new HashSet<spoobjectivos>();
            this.spoperfilprojectos = new HashSet<spoperfilprojectos>();
            this.spoprograma_master = new HashSet<spoprograma_master>();
            this.spoprograma_peravaliacao = new HashSet<spoprograma_peravaliacao>();
            this.sporemuneracoes_justificacao = new HashSet<sporemuneracoes_justificacao>();
            this.spohonorarios_acertos = new HashSet<spohonorarios_acertos>();
        }
    
        public System.Guid pro_id { get; set; }
        public string pro_nome { get; set; }
        public string pro_sigla { get; set; }
        public string pro_tipo { get; set; }
        public string pro_tipoprojecto { get; set; }
        public Nullable<System.DateTime> pro_inicio { get; set; }
        public Nullable<System.DateTime> pro_termino { get; set; }
        public string pro_cor { get; set; }
        public string pro_objectivos { get; set; }
        public string pro_link { get; set; }
        public Nullable<bool> pro_status { get; set; }
        /// <summary>
        /// pro_nivelhierarquia and pro_hierarquia sit beside the self references spoprojectos1 and
        /// spoprojectos2, but this class does not tie the Guid to either reference; keep them
        /// consistent in the code that sets them.
        /// </summary>
        public Nullable<short> pro_nivelhierarquia { get; set; }
        public Nullable<System.Guid> pro_hierarquia { get; set; }
        /// <summary>
        /// pro_logo and pro_anexo are nullable Guids while spoproimages and spoprodocumentos are
        /// keyed by Guid, yet nothing in this class binds the values to those references.
        /// </summary>
        public Nullable<System.Guid> pro_logo { get; set; }
        public Nullable<System.Guid> pro_anexo { get; set; }
        /// <summary>
        /// The three short? values can each be null; arithmetic on them is lifted to int?, so
        /// pro_tolant + pro_toldep with 5 and 10 gives 15 as int?, and null if either is null.
        /// </summary>
        public Nullable<short> pro_diaentrada { get; set; }
        public Nullable<short> pro_tolant { get; set; }
        public Nullable<short> pro_toldep { get; set; }
        public Nullable<bool> pro_selfservice { get; set; }
        public Nullable<bool> pro_difere { get; set; }
        public string pro_cntcodigo { get; set; }
        public string pro_cntregularizar { get; set; }
        public string pro_cntdiferido { get; set; }
        public string pro_cntregdiferido { get; set; }
        public Nullable<bool> pro_PROCAFDmandatorio { get; set; }
        public Nullable<int> pro_tceid { get; set; }
        public Nullable<int> pro_tcoid { get; set; }
        public string pro_tipoaval { get; set; }
        public Nullable<bool> pro_equipa { get; set; }
        public string pro_opcoes { get; set; }
        public Nullable<System.Guid> pro_opinsert { get; set; }
        public Nullable<System.DateTime> pro_dtinsert { get; set; }
        public Nullable<System.Guid> pro_opmodified { get; set; }
        public Nullable<System.DateTime> pro_dtmodified { get; set; }
    
        public virtual ICollection<spocenproj> spocenproj { get; set; }
        public virtual ICollection<spohorarios_detalhe> spohorarios_detalhe { get; set; }
        public virtual spoproimages spoproimages { get; set; }
        /// <summary>
        /// A collection and a single reference of this same type let instances form a graph;
        /// nothing here stops a cycle, so recursive walks need their own visited set or depth
        /// limit.
        /// </summary>
        public virtual ICollection<spoprojectos> spoprojectos1 { get; set; }
        public virtual spoprojectos spoprojectos2 { get; set; }
        public virtual ICollection<portalseccoessa> portalseccoessa { get; set; }
        public virtual spotcontratos spotcontratos { get; set; }
        public virtual ICollection<portalseccoes> portalseccoes { get; set; }
        public virtual ICollection<sporubricasprojetos> sporubricasprojetos { get; set; }
        public virtual ICollection<spohonorariosvaloresapagar> spohonorariosvaloresapagar { get; set; }
        /// <summary>
        /// Two spoindusers references, told apart only by the 1 suffix; nothing in this class ties
        /// either to pro_opinsert or pro_opmodified.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<portalpacotes> portalpacotes { get; set; }
        public virtual ICollection<oliescetarias> oliescetarias { get; set; }
        public virtual ICollection<spoavaexercicios> spoavaexercicios { get; set; }
        public virtual ICollection<spoavaliacao_agenda_detalhe> spoavaliacao_agenda_detalhe { get; set; }
        public virtual ICollection<spoavaliacao_modelo_master> spoavaliacao_modelo_master { get; set; }
        public virtual ICollection<spoavaliacao_opcoes> spoavaliacao_opcoes { get; set; }
        public virtual ICollection<spoavatemplate_detalhe> spoavatemplate_detalhe { get; set; }
        public virtual ICollection<spoavatreinos_detalhe> spoavatreinos_detalhe { get; set; }
        public virtual ICollection<spodispositivosregras> spodispositivosregras { get; set; }
        public virtual ICollection<spoexclusoes> spoexclusoes { get; set; }
        public virtual ICollection<spoindicadorreg> spoindicadorreg { get; set; }
        public virtual ICollection<spoobjectivos> spoobjectivos { get; set; }
        public virtual ICollection<spoperfilprojectos> spoperfilprojectos { get; set; }
        public virtual spoprodocumentos spoprodocumentos { get; set; }
        public virtual ICollection<spoprograma_master> spoprograma_master { get; set; }
        public virtual ICollection<spoprograma_peravaliacao> spoprograma_peravaliacao { get; set; }
        public virtual spotcertificados spotcertificados { get; set; }
        public virtual ICollection<sporemuneracoes_justificacao> sporemuneracoes_justificacao { get; set; }
        public virtual ICollection<spohonorarios_acertos> spohonorarios_acertos { get; set; }
    }
}
