/*
 * Holds one record's scalar settings (dates, flags, strings and Guids) plus links to a large set
 * of related objects. The constructor assigns an empty HashSet to each collection link, so callers
 * can add or enumerate at once. Single-object links such as spoperfis are not assigned and start
 * null. Many element types appear twice or three times under numbered names, and each name gets
 * its own set, so the same object is not shared between them unless a caller adds it to each. All
 * members are public get/set auto-properties with no checks, so any rule on their values lies with
 * the calling code.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindusers
    {
        /// <summary>
        /// Each assignment creates a fresh empty set. Two objects built with new therefore never
        /// share a collection, and an item added to one object's bancos does not show up on
        /// another.
        /// </summary>
        public spoindusers()
        {
            // bancos and bancos1 hold the same type in separate sets. A caller must choose the
            // right member, because nothing copies items between them.
            this.bancos = new HashSet<bancos>();
            this.bancos1 = new HashSet<bancos>();
            this.bileventos = new HashSet<bileventos>();
            this.bileventos1 = new HashSet<bileventos>();
            this.bilidentificadores = new HashSet<bilidentificadores>();
            this.bilidentificadores1 = new HashSet<bilidentificadores>();
            this.bilmodelos = new HashSet<bilmodelos>();
            this.bilmodelos1 = new HashSet<bilmodelos>();
            this.bilrectipologias_detalhe = new HashSet<bilrectipologias_detalhe>();
            this.bilrectipologias_detalhe1 = new HashSet<bilrectipologias_detalhe>();
            this.biltaxahorarios = new HashSet<biltaxahorarios>();
            this.biltaxahorarios1 = new HashSet<biltaxahorarios>();
            // cashdrolog has only one set, unlike most types in this list.
            this.cashdrolog = new HashSet<cashdrolog>();
            // empresa is a collection here, while empresa1 below is a single empresa reference
            // that the constructor leaves null. The two members differ in shape, not just in name.
            this.empresa = new HashSet<empresa>();
            this.medexamemedico = new HashSet<medexamemedico>();
            this.mednoticias = new HashSet<mednoticias>();
            // The mos* types each come in pairs; every pair is two independent empty sets.
            this.mosconf = new HashSet<mosconf>();
            this.mosconf1 = new HashSet<mosconf>();
            this.mosdisplays = new HashSet<mosdisplays>();
            this.mosdisplays1 = new HashSet<mosdisplays>();
            this.mosdisplays_roleplay = new HashSet<mosdisplays_roleplay>();
            this.mosdisplays_roleplay1 = new HashSet<mosdisplays_roleplay>();
            this.mosdisplays_slides = new HashSet<mosdisplays_slides>();
            this.mosdisplays_slides1 = new HashSet<mosdisplays_slides>();
            // A single set with no numbered twin.
            this.mposlog = new HashSet<mposlog>();
            // The portal* pairs follow the same pattern: two separate sets per type, both starting
            // empty.
            this.portalagenda = new HashSet<portalagenda>();
            this.portalagenda1 = new HashSet<portalagenda>();
            this.portalbilpacotes = new HashSet<portalbilpacotes>();
            this.portalbilpacotes1 = new HashSet<portalbilpacotes>();
            this.portalbilpacotes_traducoes = new HashSet<portalbilpacotes_traducoes>();
            this.portalbilpacotes_traducoes1 = new HashSet<portalbilpacotes_traducoes>();
            // portalcarrinhocompras and portaldirectorionacional each get one set, with no twin.
            this.portalcarrinhocompras = new HashSet<portalcarrinhocompras>();
            this.portaldirectorionacional = new HashSet<portaldirectorionacional>();
            this.portalpacotes = new HashSet<portalpacotes>();
            this.portalpacotes1 = new HashSet<portalpacotes>();
            this.portalpacotes_images = new HashSet<portalpacotes_images>();
            this.portalpacotes_images1 = new HashSet<portalpacotes_images>();
            this.portalpacotes_taxas = new HashSet<portalpacotes_taxas>();
            this.portalpacotes_taxas1 = new HashSet<portalpacotes_taxas>();
            this.portalpacotes_traducoes = new HashSet<portalpacotes_traducoes>();
            this.portalpacotes_traducoes1 = new HashSet<portalpacotes_traducoes>();
            this.portalparceiros = new HashSet<portalparceiros>();
            this.portalparceiros1 = new HashSet<portalparceiros>();
            this.portalslides = new HashSet<portalslides>();
            this.portalslides1 = new HashSet<portalslides>();
            this.portalsondagem_master = new HashSet<portalsondagem_master>();
            this.portalsondagem_master1 = new HashSet<portalsondagem_master>();
            // spoPagServEmissoes, spoSDDPeriodos and spoSDDReferencias are each built in pairs.
            // spoindividuos, by contrast, holds a single spoSDDReferencias set.
            this.spoPagServEmissoes = new HashSet<spoPagServEmissoes>();
            this.spoPagServEmissoes1 = new HashSet<spoPagServEmissoes>();
            this.spoSDDPeriodos = new HashSet<spoSDDPeriodos>();
            this.spoSDDPeriodos1 = new HashSet<spoSDDPeriodos>();
            this.spoSDDReferencias = new HashSet<spoSDDReferencias>();
            this.spoSDDReferencias1 = new HashSet<spoSDDReferencias>();
            this.spoacordofamiliar = new HashSet<spoacordofamiliar>();
            this.spoacordofamiliar1 = new HashSet<spoacordofamiliar>();
            this.spoacrescimosabatimentos_detalhes = new HashSet<spoacrescimosabatimentos_detalhes>();
            this.spoacrescimosabatimentos_detalhes1 = new HashSet<spoacrescimosabatimentos_detalhes>();
            // spoacrescimosabatimentos_master and spoaltprecos_master each have one set, while
            // spoacrescimosabatimentos_detalhes above has two.
            this.spoacrescimosabatimentos_master = new HashSet<spoacrescimosabatimentos_master>();
            this.spoaltprecos_master = new HashSet<spoaltprecos_master>();
            this.spoavaexercicios = new HashSet<spoavaexercicios>();
            this.spoavaexercicios1 = new HashSet<spoavaexercicios>();
            this.spoavagruposmusculares = new HashSet<spoavagruposmusculares>();
            this.spoavagruposmusculares1 = new HashSet<spoavagruposmusculares>();
            this.spoavaimages = new HashSet<spoavaimages>();
            this.spoavaimages1 = new HashSet<spoavaimages>();
            // spocontactos gets three independent sets, from spocontactos to spocontactos2.
            this.spocontactos = new HashSet<spocontactos>();
            this.spocontactos1 = new HashSet<spocontactos>();
            this.spocontactos2 = new HashSet<spocontactos>();
            // spocontratos_artigos has a single set, while spocontratos_defartigos and
            // spocontratosmodelos come in pairs.
            this.spocontratos_artigos = new HashSet<spocontratos_artigos>();
            this.spocontratos_defartigos = new HashSet<spocontratos_defartigos>();
            this.spocontratos_defartigos1 = new HashSet<spocontratos_defartigos>();
            this.spocontratosmodelos = new HashSet<spocontratosmodelos>();
            this.spocontratosmodelos1 = new HashSet<spocontratosmodelos>();
            this.spodescontos = new HashSet<spodescontos>();
            this.spodescontos1 = new HashSet<spodescontos>();
            // A single spoindividuosconsentimentos set; spoindividuos builds its own separate set
            // of the same element type.
            this.spoindividuosconsentimentos = new HashSet<spoindividuosconsentimentos>();
            this.spoindretencao = new HashSet<spoindretencao>();
            this.spoindretencao1 = new HashSet<spoindretencao>();
            // Three spoinscricoestemporarias sets are built here, one fewer than on spoindividuos,
            // so the numbered names do not line up one-to-one between the two types.
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias1 = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias2 = new HashSet<spoinscricoestemporarias>();
            this.spoinshorarios = new HashSet<spoinshorarios>();
            this.spoinshorarios1 = new HashSet<spoinshorarios>();
            this.spointegracoes = new HashSet<spointegracoes>();
            this.spointegracoes1 = new HashSet<spointegracoes>();
            this.spoiva = new HashSet<spoiva>();
            this.spoiva1 = new HashSet<spoiva>();
            this.spomeiospagamento = new HashSet<spomeiospagamento>();
            this.spomeiospagamento1 = new HashSet<spomeiospagamento>();
            this.spomeiospagamentocnt = new HashSet<spomeiospagamentocnt>();
            this.spomeiospagamentocnt1 = new HashSet<spomeiospagamentocnt>();
            // spomensanexos has one set, while spomensdestinatarios has two.
            this.spomensanexos = new HashSet<spomensanexos>();
            this.spomensdestinatarios = new HashSet<spomensdestinatarios>();
            this.spomensdestinatarios1 = new HashSet<spomensdestinatarios>();
            this.spomgm_master = new HashSet<spomgm_master>();
            this.spomgm_master1 = new HashSet<spomgm_master>();
            this.spomotivos = new HashSet<spomotivos>();
            this.spomotivos1 = new HashSet<spomotivos>();
            this.spomovaco = new HashSet<spomovaco>();
            this.spomovaco1 = new HashSet<spomovaco>();
            // spomovime has only one set here, while spomovaco above has two.
            this.spomovime = new HashSet<spomovime>();
            this.sponewsletters = new HashSet<sponewsletters>();
            this.sponewsletters1 = new HashSet<sponewsletters>();
            this.sponoticias = new HashSet<sponoticias>();
            this.sponoticias1 = new HashSet<sponoticias>();
            this.spoobjectivos = new HashSet<spoobjectivos>();
            this.spoobjectivos1 = new HashSet<spoobjectivos>();
            // Here spopaises is a collection of that type, whereas spoindividuos holds a single
            // spopaises reference. Code moving between the two types must not assume the same
            // shape.
            this.spopaises = new HashSet<spopaises>();
            this.spopaises1 = new HashSet<spopaises>();
            this.spopontos = new HashSet<spopontos>();
            this.spopontos1 = new HashSet<spopontos>();
            this.spoprodocumentos = new HashSet<spoprodocumentos>();
            this.spoprodocumentos1 = new HashSet<spoprodocumentos>();
            this.spoproimages = new HashSet<spoproimages>();
            this.spoproimages1 = new HashSet<spoproimages>();
            this.spoprojectos = new HashSet<spoprojectos>();
            this.spoprojectos1 = new HashSet<spoprojectos>();
            this.spopromocoes_detalhe = new HashSet<spopromocoes_detalhe>();
            this.spopromocoes_detalhe1 = new HashSet<spopromocoes_detalhe>();
            // Only sposegmentos1 and sposegmentos2 are built here. The unnumbered sposegmentos
            // member is a single reference and stays null.
            this.sposegmentos1 = new HashSet<sposegmentos>();
            this.sposegmentos2 = new HashSet<sposegmentos>();
            // sposumarios has a single set.
            this.sposumarios = new HashSet<sposumarios>();
            this.sposuspensoes = new HashSet<sposuspensoes>();
            this.sposuspensoes1 = new HashSet<sposuspensoes>();
            this.spotaxas = new HashSet<spotaxas>();
            this.spotaxas1 = new HashSet<spotaxas>();
            this.spotaxasequivalencias = new HashSet<spotaxasequivalencias>();
            this.spotaxasequivalencias1 = new HashSet<spotaxasequivalencias>();
            this.spotaxdocumentos = new HashSet<spotaxdocumentos>();
            this.spotaxdocumentos1 = new HashSet<spotaxdocumentos>();
            this.spotaximages = new HashSet<spotaximages>();
            this.spotaximages1 = new HashSet<spotaximages>();
            // spousrtaxas and spowsstat each get one set, and spowsstat is the last assignment;
            // the constructor runs no other code.
            this.spousrtaxas = new HashSet<spousrtaxas>();
            this.spowsstat = new HashSet<spowsstat>();
        }
    
        /// <summary>
        /// Non-nullable int key that the constructor never assigns.
        /// </summary>
        public int inu_id { get; set; }
        public string inu_apoliceAT { get; set; }
        public string inu_apoliceRC { get; set; }
        public string inu_certifnum { get; set; }
        /// <summary>
        /// No check keeps inu_dtdemissao after inu_dtadmissao. Each is stored as given and may be
        /// null independently of the other.
        /// </summary>
        public Nullable<System.DateTime> inu_dtadmissao { get; set; }
        public Nullable<System.DateTime> inu_dtdemissao { get; set; }
        /// <summary>
        /// Nothing in this class sets or refreshes these stamps.
        /// </summary>
        public Nullable<System.DateTime> inu_dtinsert { get; set; }
        public Nullable<System.DateTime> inu_dtmodified { get; set; }
        /// <summary>
        /// inu_empid is a separate Nullable int. Assigning it does not load or change the empresa1
        /// reference, and assigning empresa1 does not change it.
        /// </summary>
        public Nullable<int> inu_empid { get; set; }
        public string inu_indi { get; set; }
        /// <summary>
        /// Non-nullable Guid, so it always holds a value. It is independent of the spoindividuos
        /// and spoindividuos6 references, and changing either side does not update the other.
        /// </summary>
        public System.Guid inu_indid { get; set; }
        public string inu_nomead { get; set; }
        /// <summary>
        /// A Nullable int whose null state is distinct from 0.
        /// </summary>
        public Nullable<int> inu_ocusim { get; set; }
        public Nullable<System.Guid> inu_opinsert { get; set; }
        public Nullable<System.Guid> inu_opmodified { get; set; }
        public string inu_passwd { get; set; }
        public string inu_passwdreg { get; set; }
        /// <summary>
        /// Each Nullable&lt;bool&gt; flag here has three states. if (u.inu_status == true) treats
        /// null as false, whereas a cast such as (bool)u.inu_status throws
        /// InvalidOperationException when no value is stored.
        /// </summary>
        public Nullable<bool> inu_profissional { get; set; }
        public Nullable<bool> inu_registado { get; set; }
        public Nullable<bool> inu_rverde { get; set; }
        public Nullable<bool> inu_status { get; set; }
        public string inu_tcol { get; set; }
        public Nullable<bool> inu_terceiro { get; set; }
        /// <summary>
        /// DateTime.Now - inu_ultpasswd yields a TimeSpan? that is null when no date is stored. A
        /// follow-up comparison such as (DateTime.Now - inu_ultpasswd).Value.TotalDays &gt; 90
        /// would throw in that case.
        /// </summary>
        public Nullable<System.DateTime> inu_ultpasswd { get; set; }
    
        /// <summary>
        /// Each collection property returns the set from the constructor until a caller assigns
        /// another, and the public setter also accepts null.
        /// </summary>
        public virtual ICollection<bancos> bancos { get; set; }
        public virtual ICollection<bancos> bancos1 { get; set; }
        public virtual ICollection<bileventos> bileventos { get; set; }
        public virtual ICollection<bileventos> bileventos1 { get; set; }
        public virtual ICollection<bilidentificadores> bilidentificadores { get; set; }
        public virtual ICollection<bilidentificadores> bilidentificadores1 { get; set; }
        public virtual ICollection<bilmodelos> bilmodelos { get; set; }
        public virtual ICollection<bilmodelos> bilmodelos1 { get; set; }
        public virtual ICollection<bilrectipologias_detalhe> bilrectipologias_detalhe { get; set; }
        public virtual ICollection<bilrectipologias_detalhe> bilrectipologias_detalhe1 { get; set; }
        public virtual ICollection<biltaxahorarios> biltaxahorarios { get; set; }
        public virtual ICollection<biltaxahorarios> biltaxahorarios1 { get; set; }
        public virtual ICollection<cashdrolog> cashdrolog { get; set; }
        /// <summary>
        /// empresa is the collection side. empresa1 on the next line is a single object of the same
        /// type, so code must not call collection methods on it.
        /// </summary>
        public virtual ICollection<empresa> empresa { get; set; }
        /// <summary>
        /// A single reference left null by the constructor; check it before reading its members.
        /// </summary>
        public virtual empresa empresa1 { get; set; }
        public virtual ICollection<medexamemedico> medexamemedico { get; set; }
        public virtual ICollection<mednoticias> mednoticias { get; set; }
        public virtual ICollection<mosconf> mosconf { get; set; }
        public virtual ICollection<mosconf> mosconf1 { get; set; }
        public virtual ICollection<mosdisplays> mosdisplays { get; set; }
        public virtual ICollection<mosdisplays> mosdisplays1 { get; set; }
        public virtual ICollection<mosdisplays_roleplay> mosdisplays_roleplay { get; set; }
        public virtual ICollection<mosdisplays_roleplay> mosdisplays_roleplay1 { get; set; }
        public virtual ICollection<mosdisplays_slides> mosdisplays_slides { get; set; }
        public virtual ICollection<mosdisplays_slides> mosdisplays_slides1 { get; set; }
        /// <summary>
        /// mposlog and the cashdrolog member above are single collections of their types.
        /// </summary>
        public virtual ICollection<mposlog> mposlog { get; set; }
        public virtual ICollection<portalagenda> portalagenda { get; set; }
        public virtual ICollection<portalagenda> portalagenda1 { get; set; }
        public virtual ICollection<portalbilpacotes> portalbilpacotes { get; set; }
        public virtual ICollection<portalbilpacotes> portalbilpacotes1 { get; set; }
        public virtual ICollection<portalbilpacotes_traducoes> portalbilpacotes_traducoes { get; set; }
        public virtual ICollection<portalbilpacotes_traducoes> portalbilpacotes_traducoes1 { get; set; }
        public virtual ICollection<portalcarrinhocompras> portalcarrinhocompras { get; set; }
        public virtual ICollection<portaldirectorionacional> portaldirectorionacional { get; set; }
        public virtual ICollection<portalpacotes> portalpacotes { get; set; }
        public virtual ICollection<portalpacotes> portalpacotes1 { get; set; }
        public virtual ICollection<portalpacotes_images> portalpacotes_images { get; set; }
        public virtual ICollection<portalpacotes_images> portalpacotes_images1 { get; set; }
        public virtual ICollection<portalpacotes_taxas> portalpacotes_taxas { get; set; }
        public virtual ICollection<portalpacotes_taxas> portalpacotes_taxas1 { get; set; }
        public virtual ICollection<portalpacotes_traducoes> portalpacotes_traducoes { get; set; }
        public virtual ICollection<portalpacotes_traducoes> portalpacotes_traducoes1 { get; set; }
        public virtual ICollection<portalparceiros> portalparceiros { get; set; }
        public virtual ICollection<portalparceiros> portalparceiros1 { get; set; }
        public virtual ICollection<portalslides> portalslides { get; set; }
        public virtual ICollection<portalslides> portalslides1 { get; set; }
        public virtual ICollection<portalsondagem_master> portalsondagem_master { get; set; }
        public virtual ICollection<portalsondagem_master> portalsondagem_master1 { get; set; }
        /// <summary>
        /// These pairs expose the separate sets built in the constructor; the numbered member is
        /// not a copy of the unnumbered one.
        /// </summary>
        public virtual ICollection<spoPagServEmissoes> spoPagServEmissoes { get; set; }
        public virtual ICollection<spoPagServEmissoes> spoPagServEmissoes1 { get; set; }
        public virtual ICollection<spoSDDPeriodos> spoSDDPeriodos { get; set; }
        public virtual ICollection<spoSDDPeriodos> spoSDDPeriodos1 { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias1 { get; set; }
        public virtual ICollection<spoacordofamiliar> spoacordofamiliar { get; set; }
        public virtual ICollection<spoacordofamiliar> spoacordofamiliar1 { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes1 { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_master> spoacrescimosabatimentos_master { get; set; }
        public virtual ICollection<spoaltprecos_master> spoaltprecos_master { get; set; }
        public virtual ICollection<spoavaexercicios> spoavaexercicios { get; set; }
        public virtual ICollection<spoavaexercicios> spoavaexercicios1 { get; set; }
        public virtual ICollection<spoavagruposmusculares> spoavagruposmusculares { get; set; }
        public virtual ICollection<spoavagruposmusculares> spoavagruposmusculares1 { get; set; }
        public virtual ICollection<spoavaimages> spoavaimages { get; set; }
        public virtual ICollection<spoavaimages> spoavaimages1 { get; set; }
        /// <summary>
        /// The three spocontactos members are backed by three independent sets.
        /// </summary>
        public virtual ICollection<spocontactos> spocontactos { get; set; }
        public virtual ICollection<spocontactos> spocontactos1 { get; set; }
        public virtual ICollection<spocontactos> spocontactos2 { get; set; }
        public virtual ICollection<spocontratos_artigos> spocontratos_artigos { get; set; }
        public virtual ICollection<spocontratos_defartigos> spocontratos_defartigos { get; set; }
        public virtual ICollection<spocontratos_defartigos> spocontratos_defartigos1 { get; set; }
        public virtual ICollection<spocontratosmodelos> spocontratosmodelos { get; set; }
        public virtual ICollection<spocontratosmodelos> spocontratosmodelos1 { get; set; }
        public virtual ICollection<spodescontos> spodescontos { get; set; }
        public virtual ICollection<spodescontos> spodescontos1 { get; set; }
        /// <summary>
        /// spoindividuos and spoindividuos6 are two single references of the same type, both null
        /// after construction. They are separate from the inu_indid Guid.
        /// </summary>
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos6 { get; set; }
        public virtual ICollection<spoindividuosconsentimentos> spoindividuosconsentimentos { get; set; }
        public virtual ICollection<spoindretencao> spoindretencao { get; set; }
        public virtual ICollection<spoindretencao> spoindretencao1 { get; set; }
        /// <summary>
        /// Three sets here versus four of the same type on spoindividuos.
        /// </summary>
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias1 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias2 { get; set; }
        public virtual ICollection<spoinshorarios> spoinshorarios { get; set; }
        public virtual ICollection<spoinshorarios> spoinshorarios1 { get; set; }
        public virtual ICollection<spointegracoes> spointegracoes { get; set; }
        public virtual ICollection<spointegracoes> spointegracoes1 { get; set; }
        public virtual ICollection<spoiva> spoiva { get; set; }
        public virtual ICollection<spoiva> spoiva1 { get; set; }
        public virtual ICollection<spomeiospagamento> spomeiospagamento { get; set; }
        public virtual ICollection<spomeiospagamento> spomeiospagamento1 { get; set; }
        public virtual ICollection<spomeiospagamentocnt> spomeiospagamentocnt { get; set; }
        public virtual ICollection<spomeiospagamentocnt> spomeiospagamentocnt1 { get; set; }
        public virtual ICollection<spomensanexos> spomensanexos { get; set; }
        public virtual ICollection<spomensdestinatarios> spomensdestinatarios { get; set; }
        public virtual ICollection<spomensdestinatarios> spomensdestinatarios1 { get; set; }
        public virtual ICollection<spomgm_master> spomgm_master { get; set; }
        public virtual ICollection<spomgm_master> spomgm_master1 { get; set; }
        public virtual ICollection<spomotivos> spomotivos { get; set; }
        public virtual ICollection<spomotivos> spomotivos1 { get; set; }
        public virtual ICollection<spomovaco> spomovaco { get; set; }
        public virtual ICollection<spomovaco> spomovaco1 { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
        public virtual ICollection<sponewsletters> sponewsletters { get; set; }
        public virtual ICollection<sponewsletters> sponewsletters1 { get; set; }
        public virtual ICollection<sponoticias> sponoticias { get; set; }
        public virtual ICollection<sponoticias> sponoticias1 { get; set; }
        public virtual ICollection<spoobjectivos> spoobjectivos { get; set; }
        public virtual ICollection<spoobjectivos> spoobjectivos1 { get; set; }
        /// <summary>
        /// A collection, unlike the single spopaises reference on spoindividuos.
        /// </summary>
        public virtual ICollection<spopaises> spopaises { get; set; }
        public virtual ICollection<spopaises> spopaises1 { get; set; }
        /// <summary>
        /// A single reference left null by the constructor.
        /// </summary>
        public virtual spoperfis spoperfis { get; set; }
        public virtual ICollection<spopontos> spopontos { get; set; }
        public virtual ICollection<spopontos> spopontos1 { get; set; }
        public virtual ICollection<spoprodocumentos> spoprodocumentos { get; set; }
        public virtual ICollection<spoprodocumentos> spoprodocumentos1 { get; set; }
        public virtual ICollection<spoproimages> spoproimages { get; set; }
        public virtual ICollection<spoproimages> spoproimages1 { get; set; }
        public virtual ICollection<spoprojectos> spoprojectos { get; set; }
        public virtual ICollection<spoprojectos> spoprojectos1 { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe1 { get; set; }
        /// <summary>
        /// sposegmentos is a single reference that starts null, while sposegmentos1 and
        /// sposegmentos2 on the next lines are collections that start empty.
        /// </summary>
        public virtual sposegmentos sposegmentos { get; set; }
        /// <summary>
        /// The two numbered collections share an element type with the single reference above, yet
        /// all three members are independent.
        /// </summary>
        public virtual ICollection<sposegmentos> sposegmentos1 { get; set; }
        public virtual ICollection<sposegmentos> sposegmentos2 { get; set; }
        public virtual ICollection<sposumarios> sposumarios { get; set; }
        public virtual ICollection<sposuspensoes> sposuspensoes { get; set; }
        public virtual ICollection<sposuspensoes> sposuspensoes1 { get; set; }
        public virtual ICollection<spotaxas> spotaxas { get; set; }
        public virtual ICollection<spotaxas> spotaxas1 { get; set; }
        public virtual ICollection<spotaxasequivalencias> spotaxasequivalencias { get; set; }
        public virtual ICollection<spotaxasequivalencias> spotaxasequivalencias1 { get; set; }
        public virtual ICollection<spotaxdocumentos> spotaxdocumentos { get; set; }
        public virtual ICollection<spotaxdocumentos> spotaxdocumentos1 { get; set; }
        public virtual ICollection<spotaximages> spotaximages { get; set; }
        public virtual ICollection<spotaximages> spotaximages1 { get; set; }
        public virtual ICollection<spousrtaxas> spousrtaxas { get; set; }
        /// <summary>
        /// The last link; like every other collection on this type, it starts as an empty set.
        /// </summary>
        public virtual ICollection<spowsstat> spowsstat { get; set; }
    }
}
