/*
 * Holds one record's scalar values and its links to related objects. The constructor gives each
 * collection-valued link an empty HashSet before any caller touches it. Scalar values are plain
 * auto-properties, mostly strings or Nullable value types, so null stands for "no value"; ind_id,
 * a non-nullable Guid, can never be null. Links come in two shapes: ICollection properties, which
 * start as empty sets, and single-object references such as spocentros, which the constructor
 * leaves null. Each link is public virtual, so a derived type can override it. Each setter is
 * public, so callers may swap a collection out after construction.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindividuos
    {
        /// <summary>
        /// Assigns a new empty HashSet to each collection link, so code can call Add or enumerate
        /// straight after new without a null check. Single-object links such as spopaises are not
        /// touched here and stay null until something sets them. Scalar properties are not assigned
        /// either, so every string and Nullable property starts as null.
        /// </summary>
        public spoindividuos()
        {
            // The set is built with the default comparer, so duplicates are judged by the element
            // type's Equals and GetHashCode. Adding an equal item twice keeps one entry and makes
            // the second Add return false.
            this.Users = new HashSet<Users>();
            // empresa and empresa1 hold the same element type in two distinct sets. Adding an
            // object to one leaves the other unchanged, so a caller must pick the right member of
            // the pair.
            this.empresa = new HashSet<empresa>();
            this.empresa1 = new HashSet<empresa>();
            // The numbered twins continue through this list (frmformularios_master and
            // frmformularios_master1, and the rest). Each line builds a separate instance, so no
            // two properties share a set at construction.
            this.frmformularios_master = new HashSet<frmformularios_master>();
            this.frmformularios_master1 = new HashSet<frmformularios_master>();
            this.frmformularios_perguntas = new HashSet<frmformularios_perguntas>();
            this.frmformularios_perguntas1 = new HashSet<frmformularios_perguntas>();
            // The element type's name is used exactly as it stands;
            // frmformularios_perguntas_repostaspossiveis_traducoes is a different type from
            // frmformularios_perguntas_respostaspossiveis below, so each line must keep its own
            // spelling.
            this.frmformularios_perguntas_repostaspossiveis_traducoes = new HashSet<frmformularios_perguntas_repostaspossiveis_traducoes>();
            this.frmformularios_perguntas_repostaspossiveis_traducoes1 = new HashSet<frmformularios_perguntas_repostaspossiveis_traducoes>();
            this.frmformularios_perguntas_respostaspossiveis = new HashSet<frmformularios_perguntas_respostaspossiveis>();
            this.frmformularios_perguntas_respostaspossiveis1 = new HashSet<frmformularios_perguntas_respostaspossiveis>();
            this.frmformularios_perguntas_traducoes = new HashSet<frmformularios_perguntas_traducoes>();
            this.frmformularios_perguntas_traducoes1 = new HashSet<frmformularios_perguntas_traducoes>();
            this.frmformularios_queries = new HashSet<frmformularios_queries>();
            this.frmformularios_queries1 = new HashSet<frmformularios_queries>();
            this.mailconfig = new HashSet<mailconfig>();
            this.meddeclaracaopessoal = new HashSet<meddeclaracaopessoal>();
            this.medexamemedico = new HashSet<medexamemedico>();
            this.portalbilpacotes_images = new HashSet<portalbilpacotes_images>();
            this.portalbilpacotes_images1 = new HashSet<portalbilpacotes_images>();
            // Each of these single sets has no numbered twin, so there is only one place on this
            // object where items of that type are gathered.
            this.spoDividasInscricoes = new HashSet<spoDividasInscricoes>();
            this.spoMBWAYSubcriptions = new HashSet<spoMBWAYSubcriptions>();
            this.spoPARQ = new HashSet<spoPARQ>();
            this.spoPagServEmissoesDetalhes = new HashSet<spoPagServEmissoesDetalhes>();
            this.spoPagServEmissoesJustificacoes = new HashSet<spoPagServEmissoesJustificacoes>();
            this.spoSDDReferencias = new HashSet<spoSDDReferencias>();
            this.spoacordofamiliar = new HashSet<spoacordofamiliar>();
            this.spoacordofamiliar1 = new HashSet<spoacordofamiliar>();
            this.spoacrescimosabatimentos_detalhes = new HashSet<spoacrescimosabatimentos_detalhes>();
            this.spoassembleias_detalhe = new HashSet<spoassembleias_detalhe>();
            this.spoassembleias_detalhe1 = new HashSet<spoassembleias_detalhe>();
            this.spoavaexercicio_equipamento = new HashSet<spoavaexercicio_equipamento>();
            this.spoavaexercicio_equipamento1 = new HashSet<spoavaexercicio_equipamento>();
            this.spocartoes = new HashSet<spocartoes>();
            this.spodocumentos_master = new HashSet<spodocumentos_master>();
            this.spoindadicionais = new HashSet<spoindadicionais>();
            this.spoindividuosconsentimentos = new HashSet<spoindividuosconsentimentos>();
            this.spoindretencao = new HashSet<spoindretencao>();
            this.spoinsadicionais = new HashSet<spoinsadicionais>();
            // Four separate spoinscricoes sets are created, from spoinscricoes to spoinscricoes3.
            // An item placed in one appears in no other unless a caller adds it there too.
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spoinscricoes1 = new HashSet<spoinscricoes>();
            this.spoinscricoes2 = new HashSet<spoinscricoes>();
            this.spoinscricoes3 = new HashSet<spoinscricoes>();
            // spoinscricoestemporarias follows the same four-way split, and these sets are
            // independent of the spoinscricoes sets above.
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias1 = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias2 = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias3 = new HashSet<spoinscricoestemporarias>();
            this.spomeiospagamentocnt = new HashSet<spomeiospagamentocnt>();
            this.spomeiospagamentocnt1 = new HashSet<spomeiospagamentocnt>();
            this.spomgm_detalhe = new HashSet<spomgm_detalhe>();
            this.spomgm_detalhe1 = new HashSet<spomgm_detalhe>();
            this.spomovaco = new HashSet<spomovaco>();
            this.spomovime = new HashSet<spomovime>();
            this.spomovvisitas = new HashSet<spomovvisitas>();
            this.sponoticias_traducoes = new HashSet<sponoticias_traducoes>();
            this.sponoticias_traducoes1 = new HashSet<sponoticias_traducoes>();
            this.sponpsmails = new HashSet<sponpsmails>();
            this.sponpsregisto = new HashSet<sponpsregisto>();
            this.spoobjectivos = new HashSet<spoobjectivos>();
            this.spopagamentos_notificacoes = new HashSet<spopagamentos_notificacoes>();
            this.spopagamentos_online = new HashSet<spopagamentos_online>();
            this.spopassback = new HashSet<spopassback>();
            this.spopontos = new HashSet<spopontos>();
            // spopresencas gets three independent sets, from spopresencas to spopresencas2.
            this.spopresencas = new HashSet<spopresencas>();
            this.spopresencas1 = new HashSet<spopresencas>();
            this.spopresencas2 = new HashSet<spopresencas>();
            this.sposubstituicoes = new HashSet<sposubstituicoes>();
            this.sposubstituicoes1 = new HashSet<sposubstituicoes>();
            this.sposuspensoes = new HashSet<sposuspensoes>();
            // This is the last assignment. The constructor has no other logic, so the
            // single-object links and all scalar values keep their type defaults.
            this.spotaxas = new HashSet<spotaxas>();
        }
    
        /// <summary>
        /// Non-nullable Guid, so unlike the Nullable&lt;Guid&gt; fields below it can never be null.
        /// The constructor does not assign it, so whoever creates the object must set it.
        /// </summary>
        public System.Guid ind_id { get; set; }
        public string ind { get; set; }
        public string ind_adicional1 { get; set; }
        public string ind_analytics_uri { get; set; }
        public string ind_analytics_utm_campaign { get; set; }
        public string ind_analytics_utm_content { get; set; }
        public string ind_analytics_utm_medium { get; set; }
        public string ind_analytics_utm_source { get; set; }
        public string ind_analytics_utm_term { get; set; }
        /// <summary>
        /// An int rather than a bool, with null as a third state that is distinct from 0.
        /// </summary>
        public Nullable<int> ind_anonimo { get; set; }
        /// <summary>
        /// Nullable&lt;bool&gt; has three states. A test such as ind_bloqueado == true treats null
        /// like false, while ind_bloqueado.Value throws InvalidOperationException when no value is
        /// stored.
        /// </summary>
        public Nullable<bool> ind_bloqueado { get; set; }
        public string ind_cenidinsc { get; set; }
        public string ind_cenidreceita { get; set; }
        /// <summary>
        /// A Nullable Guid: HasValue is false when no Guid is stored, and reading .Value in that
        /// case throws.
        /// </summary>
        public Nullable<System.Guid> ind_clonadode { get; set; }
        public string ind_codpostal { get; set; }
        public Nullable<bool> ind_colaborador { get; set; }
        /// <summary>
        /// A Nullable DateTime with no link to ind_estado; setting one property leaves the other as
        /// it was.
        /// </summary>
        public Nullable<System.DateTime> ind_dataestado { get; set; }
        /// <summary>
        /// ind_datanasci and ind_dtnasc are two separate Nullable DateTime properties. Writing one
        /// does not change the other, so they can hold different dates or one can be null while the
        /// other is set.
        /// </summary>
        public Nullable<System.DateTime> ind_datanasci { get; set; }
        public string ind_disc { get; set; }
        public string ind_docnum { get; set; }
        public string ind_doctipo { get; set; }
        public Nullable<int> ind_dorid { get; set; }
        /// <summary>
        /// Plain auto-properties hold these stamps, so nothing in this class fills or refreshes
        /// ind_dtinsert or ind_dtmodified when other values change.
        /// </summary>
        public Nullable<System.DateTime> ind_dtinsert { get; set; }
        public Nullable<System.DateTime> ind_dtmodified { get; set; }
        public Nullable<System.DateTime> ind_dtnasc { get; set; }
        /// <summary>
        /// ind_email and ind_email1 are independent strings with no format check; any text, the
        /// empty string or null is stored as given.
        /// </summary>
        public string ind_email { get; set; }
        public string ind_email1 { get; set; }
        public string ind_enceducacao { get; set; }
        public Nullable<int> ind_estado { get; set; }
        public string ind_estcivil { get; set; }
        public string ind_externalid { get; set; }
        public string ind_facebookid { get; set; }
        /// <summary>
        /// Setting this Guid does not change the spoindfotos reference, and setting spoindfotos
        /// does not change it either, since both are plain auto-properties.
        /// </summary>
        public Nullable<System.Guid> ind_foto { get; set; }
        public Nullable<int> ind_habid { get; set; }
        public string ind_morada1 { get; set; }
        public string ind_morada2 { get; set; }
        public string ind_msginterna { get; set; }
        public Nullable<int> ind_nacionalidade { get; set; }
        public Nullable<bool> ind_naopesquisavel { get; set; }
        public Nullable<int> ind_naturalidade { get; set; }
        /// <summary>
        /// Stored as free text; the class checks neither length nor digits.
        /// </summary>
        public string ind_ncont { get; set; }
        public string ind_nib { get; set; }
        public string ind_nome { get; set; }
        public string ind_nomeca { get; set; }
        public string ind_nomecartao { get; set; }
        /// <summary>
        /// Nullable Guids with no automatic assignment, like the date stamps above.
        /// </summary>
        public Nullable<System.Guid> ind_opinsert { get; set; }
        public Nullable<System.Guid> ind_opmodified { get; set; }
        /// <summary>
        /// A string, separate from ind_nacionalidade (int?) and from the spopaises reference; none
        /// of the three is derived from another here.
        /// </summary>
        public string ind_pais { get; set; }
        public string ind_profissao { get; set; }
        public string ind_refind { get; set; }
        public string ind_refmb { get; set; }
        public string ind_refsdd { get; set; }
        public string ind_refulmb { get; set; }
        /// <summary>
        /// ind_segid (int?) and ind_segmento (string) are separate from each other and from the
        /// sposegmentos reference below, and no code here keeps them in step.
        /// </summary>
        public Nullable<int> ind_segid { get; set; }
        public string ind_segmento { get; set; }
        public Nullable<bool> ind_selfservice { get; set; }
        public string ind_sexo { get; set; }
        public string ind_sociol { get; set; }
        /// <summary>
        /// ind_socion is a Nullable int and ind_sociol a string; they are independent properties.
        /// </summary>
        public Nullable<int> ind_socion { get; set; }
        public string ind_telemovel1 { get; set; }
        public string ind_telemovel2 { get; set; }
        public string ind_telurgencia { get; set; }
        public Nullable<bool> ind_termoresp { get; set; }
        /// <summary>
        /// Lifted comparisons on a null date return false. For example, ind_termorespvalidade &lt;
        /// DateTime.Now is false when no date is stored, so a check for an expired date does not
        /// fire on null.
        /// </summary>
        public Nullable<System.DateTime> ind_termorespvalidade { get; set; }
        public string ind_titular { get; set; }
        /// <summary>
        /// Lifted arithmetic propagates null: ind_ulsaldo + 10m yields null, not 10, when
        /// ind_ulsaldo holds no value. Code that needs a number must use GetValueOrDefault or ??.
        /// </summary>
        public Nullable<decimal> ind_ulsaldo { get; set; }
        public Nullable<System.DateTime> ind_ultvisita { get; set; }
        /// <summary>
        /// ind_user (bool?), ind_users (string) and the Users collection below are three unrelated
        /// members as far as this class goes.
        /// </summary>
        public Nullable<bool> ind_user { get; set; }
        public string ind_users { get; set; }
    
        /// <summary>
        /// Each collection property starts as the empty set from the constructor. Because the
        /// setter is public, a caller can assign null, after which Add or foreach on it throws
        /// NullReferenceException.
        /// </summary>
        public virtual ICollection<Users> Users { get; set; }
        public virtual ICollection<empresa> empresa { get; set; }
        public virtual ICollection<empresa> empresa1 { get; set; }
        public virtual ICollection<frmformularios_master> frmformularios_master { get; set; }
        public virtual ICollection<frmformularios_master> frmformularios_master1 { get; set; }
        public virtual ICollection<frmformularios_perguntas> frmformularios_perguntas { get; set; }
        public virtual ICollection<frmformularios_perguntas> frmformularios_perguntas1 { get; set; }
        public virtual ICollection<frmformularios_perguntas_repostaspossiveis_traducoes> frmformularios_perguntas_repostaspossiveis_traducoes { get; set; }
        public virtual ICollection<frmformularios_perguntas_repostaspossiveis_traducoes> frmformularios_perguntas_repostaspossiveis_traducoes1 { get; set; }
        public virtual ICollection<frmformularios_perguntas_respostaspossiveis> frmformularios_perguntas_respostaspossiveis { get; set; }
        public virtual ICollection<frmformularios_perguntas_respostaspossiveis> frmformularios_perguntas_respostaspossiveis1 { get; set; }
        public virtual ICollection<frmformularios_perguntas_traducoes> frmformularios_perguntas_traducoes { get; set; }
        public virtual ICollection<frmformularios_perguntas_traducoes> frmformularios_perguntas_traducoes1 { get; set; }
        public virtual ICollection<frmformularios_queries> frmformularios_queries { get; set; }
        public virtual ICollection<frmformularios_queries> frmformularios_queries1 { get; set; }
        public virtual ICollection<mailconfig> mailconfig { get; set; }
        public virtual ICollection<meddeclaracaopessoal> meddeclaracaopessoal { get; set; }
        public virtual ICollection<medexamemedico> medexamemedico { get; set; }
        public virtual ICollection<portalbilpacotes_images> portalbilpacotes_images { get; set; }
        public virtual ICollection<portalbilpacotes_images> portalbilpacotes_images1 { get; set; }
        public virtual ICollection<spoDividasInscricoes> spoDividasInscricoes { get; set; }
        public virtual ICollection<spoMBWAYSubcriptions> spoMBWAYSubcriptions { get; set; }
        public virtual ICollection<spoPARQ> spoPARQ { get; set; }
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
        public virtual ICollection<spoPagServEmissoesJustificacoes> spoPagServEmissoesJustificacoes { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias { get; set; }
        public virtual ICollection<spoacordofamiliar> spoacordofamiliar { get; set; }
        public virtual ICollection<spoacordofamiliar> spoacordofamiliar1 { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes { get; set; }
        public virtual ICollection<spoassembleias_detalhe> spoassembleias_detalhe { get; set; }
        public virtual ICollection<spoassembleias_detalhe> spoassembleias_detalhe1 { get; set; }
        public virtual ICollection<spoavaexercicio_equipamento> spoavaexercicio_equipamento { get; set; }
        public virtual ICollection<spoavaexercicio_equipamento> spoavaexercicio_equipamento1 { get; set; }
        public virtual ICollection<spocartoes> spocartoes { get; set; }
        /// <summary>
        /// spocentros and spocentros1 are single references of the same type. Neither is assigned
        /// by the constructor, so both start null and must be checked before members are read.
        /// </summary>
        public virtual spocentros spocentros { get; set; }
        public virtual spocentros spocentros1 { get; set; }
        /// <summary>
        /// A single reference that starts null; the string fields ind_doctipo and ind_docnum are
        /// held separately from it.
        /// </summary>
        public virtual spodocidentificacao spodocidentificacao { get; set; }
        public virtual ICollection<spodocumentos_master> spodocumentos_master { get; set; }
        public virtual ICollection<spoindadicionais> spoindadicionais { get; set; }
        /// <summary>
        /// A single reference, unlike the collections around it, so it starts null.
        /// </summary>
        public virtual spoindfotos spoindfotos { get; set; }
        public virtual ICollection<spoindividuosconsentimentos> spoindividuosconsentimentos { get; set; }
        public virtual ICollection<spoindretencao> spoindretencao { get; set; }
        public virtual ICollection<spoinsadicionais> spoinsadicionais { get; set; }
        /// <summary>
        /// These four properties expose the four independent sets built in the constructor.
        /// </summary>
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes1 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes2 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes3 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias1 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias2 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias3 { get; set; }
        public virtual ICollection<spomeiospagamentocnt> spomeiospagamentocnt { get; set; }
        public virtual ICollection<spomeiospagamentocnt> spomeiospagamentocnt1 { get; set; }
        public virtual ICollection<spomgm_detalhe> spomgm_detalhe { get; set; }
        public virtual ICollection<spomgm_detalhe> spomgm_detalhe1 { get; set; }
        public virtual ICollection<spomovaco> spomovaco { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
        public virtual ICollection<spomovvisitas> spomovvisitas { get; set; }
        public virtual ICollection<sponoticias_traducoes> sponoticias_traducoes { get; set; }
        public virtual ICollection<sponoticias_traducoes> sponoticias_traducoes1 { get; set; }
        public virtual ICollection<sponpsmails> sponpsmails { get; set; }
        public virtual ICollection<sponpsregisto> sponpsregisto { get; set; }
        public virtual ICollection<spoobjectivos> spoobjectivos { get; set; }
        public virtual ICollection<spopagamentos_notificacoes> spopagamentos_notificacoes { get; set; }
        public virtual ICollection<spopagamentos_online> spopagamentos_online { get; set; }
        /// <summary>
        /// A single spopaises reference here, whereas spoindusers exposes spopaises as a
        /// collection, so code that handles both types cannot treat the member the same way.
        /// </summary>
        public virtual spopaises spopaises { get; set; }
        public virtual ICollection<spopassback> spopassback { get; set; }
        public virtual ICollection<spopontos> spopontos { get; set; }
        public virtual ICollection<spopresencas> spopresencas { get; set; }
        public virtual ICollection<spopresencas> spopresencas1 { get; set; }
        public virtual ICollection<spopresencas> spopresencas2 { get; set; }
        /// <summary>
        /// A single reference left null by the constructor.
        /// </summary>
        public virtual sposaft sposaft { get; set; }
        /// <summary>
        /// A single reference; ind_segid and ind_segmento above are not filled from it.
        /// </summary>
        public virtual sposegmentos sposegmentos { get; set; }
        public virtual ICollection<sposubstituicoes> sposubstituicoes { get; set; }
        public virtual ICollection<sposubstituicoes> sposubstituicoes1 { get; set; }
        public virtual ICollection<sposuspensoes> sposuspensoes { get; set; }
        /// <summary>
        /// The last link; like every other collection on this type it starts empty.
        /// </summary>
        public virtual ICollection<spotaxas> spotaxas { get; set; }
    }
}
