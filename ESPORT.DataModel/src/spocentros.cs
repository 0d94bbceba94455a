/*
 * Holds one record of many nullable settings and details under a string cen_id. It also has 21
 * collections of related records, which the constructor pre-fills. There are six single
 * references, three of them to the same type spomeiospagamento_online. Every value-type scalar is
 * Nullable, so absent values read as null rather than zero or false. No property is computed from
 * another, and the references are not synced with the id-like scalars such as cen_empid.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocentros
    {
        /// <summary>
        /// Each of the 21 collections gets an empty HashSet, so code can add, for example, a
        /// spocenproj to spocenproj without a null check. Unless Equals is overridden in another
        /// part of the class, the sets compare items by reference.
        /// </summary>
        public spocentros()
        {
            this.manindicador = new HashSet<manindicador>();
            this.maninstalacao = new HashSet<maninstalacao>();
            this.mosdisplays = new HashSet<mosdisplays>();
            this.portalcarrinhocompras = new HashSet<portalcarrinhocompras>();
            this.spoMBWAYSubcriptions = new HashSet<spoMBWAYSubcriptions>();
            this.spoSDDReferencias = new HashSet<spoSDDReferencias>();
            this.spoacrescimosabatimentos_master = new HashSet<spoacrescimosabatimentos_master>();
            this.spoaltprecos_master = new HashSet<spoaltprecos_master>();
            this.spocenproj = new HashSet<spocenproj>();
            this.spohorarios_master = new HashSet<spohorarios_master>();
            this.spointcnt_master = new HashSet<spointcnt_master>();
            this.spointfc_master = new HashSet<spointfc_master>();
            this.spomeiospagamentocnt = new HashSet<spomeiospagamentocnt>();
            this.spomgm_master = new HashSet<spomgm_master>();
            this.spomovaco = new HashSet<spomovaco>();
            this.spomovime = new HashSet<spomovime>();
            this.sponpsmails = new HashSet<sponpsmails>();
            this.spoobjectivos = new HashSet<spoobjectivos>();
            this.spoorcamento_master = new HashSet<spoorcamento_master>();
            this.spopandemiacentros = new HashSet<spopandemiacentros>();
            this.sposerversca = new HashSet<sposerversca>();
        }
    
        /// <summary>
        /// cen_id is a string, the same type as spocenproj.cpr_cenid. Being a reference type, it is
        /// null on a new instance.
        /// </summary>
        public string cen_id { get; set; }
        /// <summary>
        /// Four nullable settings, one bool and three ints, each read independently of the others.
        /// </summary>
        public Nullable<bool> cen_MBWaySMS { get; set; }
        public Nullable<int> cen_MBWaympoid { get; set; }
        public Nullable<int> cen_MBmpoid { get; set; }
        public Nullable<int> cen_Visampoid { get; set; }
        public Nullable<System.DateTime> cen_abertura { get; set; }
        public string cen_adicional1 { get; set; }
        public string cen_adicional2 { get; set; }
        public string cen_adicional3 { get; set; }
        public Nullable<System.Guid> cen_assidgestor { get; set; }
        /// <summary>
        /// This group holds two nullable bools, four nullable shorts (one unnumbered, then 1 to 3),
        /// two strings and four nullable decimals numbered 1 to 4. The shorts and decimals do not
        /// line up by number, since there is no cen_cfgmultadia4 and no unnumbered decimal.
        /// </summary>
        public Nullable<bool> cen_cfgmulta { get; set; }
        public Nullable<bool> cen_cfgmultaadiar { get; set; }
        public Nullable<short> cen_cfgmultadia { get; set; }
        public Nullable<short> cen_cfgmultadia1 { get; set; }
        public Nullable<short> cen_cfgmultadia2 { get; set; }
        public Nullable<short> cen_cfgmultadia3 { get; set; }
        public string cen_cfgmultaforma { get; set; }
        public string cen_cfgmultatipo { get; set; }
        public Nullable<decimal> cen_cfgmultavp1 { get; set; }
        public Nullable<decimal> cen_cfgmultavp2 { get; set; }
        public Nullable<decimal> cen_cfgmultavp3 { get; set; }
        public Nullable<decimal> cen_cfgmultavp4 { get; set; }
        /// <summary>
        /// Two nullable ints with a string between them. Each is independent, and null differs from
        /// zero.
        /// </summary>
        public Nullable<int> cen_chkssateminantes { get; set; }
        public string cen_chkssmina { get; set; }
        public Nullable<int> cen_chkssminantes { get; set; }
        public string cen_cntcusprov { get; set; }
        public string cen_codcnt { get; set; }
        public string cen_codigo { get; set; }
        public string cen_codpostal { get; set; }
        /// <summary>
        /// cen_defaultpt is a nullable Guid. Nothing in this class resolves it to an object.
        /// </summary>
        public Nullable<System.Guid> cen_defaultpt { get; set; }
        public Nullable<bool> cen_descacumulaveis { get; set; }
        public string cen_descforma { get; set; }
        public string cen_descricao { get; set; }
        public string cen_email { get; set; }
        public string cen_email1 { get; set; }
        /// <summary>
        /// cen_empid is a nullable int. The empresa reference further down is a separate property,
        /// and setting one leaves the other as it was.
        /// </summary>
        public Nullable<int> cen_empid { get; set; }
        public Nullable<System.DateTime> cen_encerra { get; set; }
        /// <summary>
        /// Two nullable decimals that can each be set without the other, so code needing both must
        /// check both for null.
        /// </summary>
        public Nullable<decimal> cen_latitude { get; set; }
        public Nullable<decimal> cen_longitude { get; set; }
        public string cen_morada1 { get; set; }
        public string cen_morada2 { get; set; }
        public string cen_obs { get; set; }
        public string cen_segmento { get; set; }
        public Nullable<bool> cen_selfservice { get; set; }
        public string cen_sibsIDCred { get; set; }
        /// <summary>
        /// cen_sigl and cen_sigla are distinct string properties, and writing one never changes the
        /// other.
        /// </summary>
        public string cen_sigl { get; set; }
        public string cen_sigla { get; set; }
        public Nullable<bool> cen_status { get; set; }
        public string cen_telefone1 { get; set; }
        public string cen_telefone2 { get; set; }
        public string cen_website { get; set; }
    
        /// <summary>
        /// Six single references start null. Unlike the collections, they get no value in the
        /// constructor.
        /// </summary>
        public virtual empresa empresa { get; set; }
        /// <summary>
        /// spocenproj here and spocenproj.spocentros are two sides of one link. These
        /// auto-properties do not update each other, though their virtual accessors could be
        /// overridden by a subclass.
        /// </summary>
        public virtual ICollection<manindicador> manindicador { get; set; }
        public virtual ICollection<maninstalacao> maninstalacao { get; set; }
        public virtual ICollection<mosdisplays> mosdisplays { get; set; }
        public virtual ICollection<portalcarrinhocompras> portalcarrinhocompras { get; set; }
        public virtual ICollection<spoMBWAYSubcriptions> spoMBWAYSubcriptions { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias { get; set; }
        public virtual spoSEPAMotivosCobranca spoSEPAMotivosCobranca { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_master> spoacrescimosabatimentos_master { get; set; }
        public virtual ICollection<spoaltprecos_master> spoaltprecos_master { get; set; }
        public virtual spocenimages spocenimages { get; set; }
        public virtual ICollection<spocenproj> spocenproj { get; set; }
        public virtual ICollection<spohorarios_master> spohorarios_master { get; set; }
        public virtual ICollection<spointcnt_master> spointcnt_master { get; set; }
        public virtual ICollection<spointfc_master> spointfc_master { get; set; }
        /// <summary>
        /// Three separate references of the same type, told apart only by their numeric suffix.
        /// Each may point to a different object or to the same one. The class does not show which
        /// of the three int settings ending in mpoid each one goes with.
        /// </summary>
        public virtual spomeiospagamento_online spomeiospagamento_online { get; set; }
        public virtual spomeiospagamento_online spomeiospagamento_online1 { get; set; }
        public virtual spomeiospagamento_online spomeiospagamento_online2 { get; set; }
        public virtual ICollection<spomeiospagamentocnt> spomeiospagamentocnt { get; set; }
        public virtual ICollection<spomgm_master> spomgm_master { get; set; }
        public virtual ICollection<spomovaco> spomovaco { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
        public virtual ICollection<sponpsmails> sponpsmails { get; set; }
        public virtual ICollection<spoobjectivos> spoobjectivos { get; set; }
        public virtual ICollection<spoorcamento_master> spoorcamento_master { get; set; }
        public virtual ICollection<spopandemiacentros> spopandemiacentros { get; set; }
        public virtual ICollection<sposerversca> sposerversca { get; set; }
    }
}
