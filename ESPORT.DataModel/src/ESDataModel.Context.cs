/*
 * Exposes a relational database to Entity Framework 6 as one unit-of-work context whose model is
 * not built from these classes but loaded from mapping metadata reached through the connection
 * string. Callers create an instance with either constructor, query or add entities through the
 * DbSet properties, and write every pending change with the SaveChanges method inherited from
 * DbContext. The override of OnModelCreating stops the context from falling back to building a
 * model from code. Without that metadata, the context fails when its model is first built instead
 * of running on a guessed mapping. The class is partial, so more members of it may be declared in
 * another partial declaration.
 */
namespace ESPORT.DataModel
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Passes "name=ESDataModel" so DbContext reads the connection string of that name from the
        /// application configuration file. With the name= form, a missing entry raises an exception
        /// rather than creating a database by convention. The configured string must carry model
        /// metadata for the context to work; a plain provider connection string leads to
        /// OnModelCreating and throws there.
        /// </summary>
        public ESDataModel()
            : base("name=ESDataModel")
        {
        }
    
        /// <summary>
        /// Takes either a configuration name or a full connection string, and DbContext tells the
        /// two apart itself: "name=Other" is looked up in configuration, while a string of
        /// key=value pairs is used directly. Whichever is given must resolve to a connection that
        /// carries model metadata, under the same rule as the parameterless constructor. Nothing is
        /// validated here; a bad string shows up when the model is first built, which happens
        /// lazily on first use such as a query or SaveChanges, not in this constructor.
        /// </summary>
        public ESDataModel(string connectionString)
            : base(connectionString)
        {
        }
    
        /// <summary>
        /// Entity Framework calls this only when it has to build the model from the CLR classes,
        /// which is the case when the connection supplies no model metadata. When the metadata is
        /// present, this method is never reached. As a result, configuration written here with the
        /// DbModelBuilder would have no effect on the mapping.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // UnintentionalCodeFirstException makes code-first use fail loudly. If this line were
            // removed, EF would infer tables, keys and relations from the classes and their
            // property names, and that inferred mapping may not match the existing schema. Because
            // model building is lazy, the exception surfaces on the first query or save, not when
            // the context is constructed.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// DbContext finds every public DbSet property with a public setter during construction and
        /// assigns each one a set, so none needs initialising here and each is non-null on a new
        /// instance. Marking them virtual lets a subclass or a mocking library replace a set, for
        /// example to run tests without a database.
        /// </summary>
        public virtual DbSet<spoconf> spoconf { get; set; }
        public virtual DbSet<spoconfmailsms> spoconfmailsms { get; set; }
        public virtual DbSet<mailconfig> mailconfig { get; set; }
        public virtual DbSet<spocentros> spocentros { get; set; }
        public virtual DbSet<spomeiospagamento_online> spomeiospagamento_online { get; set; }
        public virtual DbSet<portalbilbilhetessubscritos> portalbilbilhetessubscritos { get; set; }
        /// <summary>
        /// A query built on a set, such as portal_utilizadores.Where(...), is deferred: nothing is
        /// sent to the database until the query is enumerated, for instance by ToList or foreach.
        /// Each enumeration sends the SQL again, so enumerating the same query twice costs two
        /// round trips.
        /// </summary>
        public virtual DbSet<portal_utilizadores> portal_utilizadores { get; set; }
        public virtual DbSet<spoinscricoes_congelamentos> spoinscricoes_congelamentos { get; set; }
        public virtual DbSet<bilidentificadores> bilidentificadores { get; set; }
        public virtual DbSet<billugarestemporarios> billugarestemporarios { get; set; }
        public virtual DbSet<biltaxahorarios> biltaxahorarios { get; set; }
        public virtual DbSet<bilrectipologias_detalhe> bilrectipologias_detalhe { get; set; }
        public virtual DbSet<bilrectipologias_master> bilrectipologias_master { get; set; }
        /// <summary>
        /// Entities returned by a query through any of these sets are tracked by this context
        /// instance, so editing a property and calling SaveChanges writes an UPDATE. Use
        /// AsNoTracking for read-only queries; tracked entities stay referenced in memory for the
        /// whole lifetime of the context.
        /// </summary>
        public virtual DbSet<sporecintos> sporecintos { get; set; }
        public virtual DbSet<spotaxas> spotaxas { get; set; }
        public virtual DbSet<spotaximages> spotaximages { get; set; }
        public virtual DbSet<spocenproj> spocenproj { get; set; }
        public virtual DbSet<spohonorarios_master> spohonorarios_master { get; set; }
        public virtual DbSet<spohorarios_detalhe> spohorarios_detalhe { get; set; }
        public virtual DbSet<bileventos> bileventos { get; set; }
        public virtual DbSet<spoepocas> spoepocas { get; set; }
        public virtual DbSet<spotaxperiodos> spotaxperiodos { get; set; }
        public virtual DbSet<sposaft> sposaft { get; set; }
        /// <summary>
        /// Two queries through the same instance that return the same row give back the same
        /// tracked object rather than a fresh copy. Values already held in memory are not
        /// overwritten by the second query unless the entry is reloaded, so a long-lived context
        /// can show stale data.
        /// </summary>
        public virtual DbSet<spoinscricoes> spoinscricoes { get; set; }
        public virtual DbSet<spoinshorarios> spoinshorarios { get; set; }
        public virtual DbSet<spodescontos> spodescontos { get; set; }
        public virtual DbSet<spohorarios_master> spohorarios_master { get; set; }
        public virtual DbSet<spoproimages> spoproimages { get; set; }
        public virtual DbSet<spoprojectos> spoprojectos { get; set; }
        public virtual DbSet<spodocumentos_detalhe> spodocumentos_detalhe { get; set; }
        public virtual DbSet<spodocumentos_iva> spodocumentos_iva { get; set; }
        public virtual DbSet<spodocumentos_justificacao> spodocumentos_justificacao { get; set; }
        /// <summary>
        /// Find on a set first looks among entities this context already tracks, including Added
        /// ones not yet saved, and queries the database only when none matches. It takes key values
        /// in the key order defined by the mapping metadata and returns null when no row has that
        /// key.
        /// </summary>
        public virtual DbSet<spodocumentos_master> spodocumentos_master { get; set; }
        public virtual DbSet<spoindividuos> spoindividuos { get; set; }
        public virtual DbSet<spocartoes> spocartoes { get; set; }
        public virtual DbSet<spomeiospagamento> spomeiospagamento { get; set; }
        public virtual DbSet<spotdocumentos> spotdocumentos { get; set; }
        public virtual DbSet<spotsuspensoes> spotsuspensoes { get; set; }
        public virtual DbSet<spoiva> spoiva { get; set; }
        public virtual DbSet<sposuspensoes> sposuspensoes { get; set; }
        /// <summary>
        /// Add on a set marks an entity Added and Remove marks it Deleted. Neither touches the
        /// database until SaveChanges, which sends all pending changes across every set of this
        /// instance inside one transaction, so a failure part-way rolls all of them back.
        /// SaveChanges returns the count of entries written.
        /// </summary>
        public virtual DbSet<spodocumentos_mpag> spodocumentos_mpag { get; set; }
        public virtual DbSet<spofacturacaoprestadores_justificacao> spofacturacaoprestadores_justificacao { get; set; }
        public virtual DbSet<spoentidades> spoentidades { get; set; }
        public virtual DbSet<spomotivos> spomotivos { get; set; }
        public virtual DbSet<spodocidentificacao> spodocidentificacao { get; set; }
        public virtual DbSet<spoindadicionais> spoindadicionais { get; set; }
        public virtual DbSet<spocodpostal> spocodpostal { get; set; }
        public virtual DbSet<sponoticias> sponoticias { get; set; }
        public virtual DbSet<assistente> assistente { get; set; }
        public virtual DbSet<bilmodelos> bilmodelos { get; set; }
        /// <summary>
        /// Property names are used exactly as declared, including mixed casing such as
        /// spoDividasInscricoes. Renaming any property breaks every caller that refers to it by
        /// name.
        /// </summary>
        public virtual DbSet<spoDividasInscricoes> spoDividasInscricoes { get; set; }
        public virtual DbSet<layout_vds> layout_vds { get; set; }
        public virtual DbSet<spocontratos_artigos> spocontratos_artigos { get; set; }
        public virtual DbSet<spocontratos_consentimentos> spocontratos_consentimentos { get; set; }
        public virtual DbSet<spoconsentimento> spoconsentimento { get; set; }
        public virtual DbSet<spocontratos_defartigos> spocontratos_defartigos { get; set; }
        public virtual DbSet<spocontratosmodelos> spocontratosmodelos { get; set; }
        public virtual DbSet<spotaxdocumentos> spotaxdocumentos { get; set; }
        public virtual DbSet<portalpacotes_taxas> portalpacotes_taxas { get; set; }
        public virtual DbSet<spoindfotos> spoindfotos { get; set; }
        public virtual DbSet<spoformularios_detalhe> spoformularios_detalhe { get; set; }
        public virtual DbSet<sposegmentos> sposegmentos { get; set; }
        public virtual DbSet<spoindividuosconsentimentos> spoindividuosconsentimentos { get; set; }
        public virtual DbSet<spoPagServEmissoes> spoPagServEmissoes { get; set; }
        public virtual DbSet<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
        public virtual DbSet<spoPagServEmissoesJustificacoes> spoPagServEmissoesJustificacoes { get; set; }
        public virtual DbSet<spomensanexos> spomensanexos { get; set; }
        public virtual DbSet<spoworkflow> spoworkflow { get; set; }
        /// <summary>
        /// An instance of this context must not be used by several threads at once. Give each
        /// request or unit of work its own instance and dispose it afterwards; disposing releases
        /// the connection and drops every tracked entity.
        /// </summary>
        public virtual DbSet<portalcarrinhocompras> portalcarrinhocompras { get; set; }
        public virtual DbSet<spoPagServDetalhesDocumentos> spoPagServDetalhesDocumentos { get; set; }
        public virtual DbSet<portalcarrinhocompras_master> portalcarrinhocompras_master { get; set; }
        public virtual DbSet<spoprospectind> spoprospectind { get; set; }
        public virtual DbSet<licenciamento> licenciamento { get; set; }
        public virtual DbSet<spoPARQ> spoPARQ { get; set; }
        public virtual DbSet<spomails_newsletter> spomails_newsletter { get; set; }
        public virtual DbSet<spopaises> spopaises { get; set; }
        public virtual DbSet<spocartoes_ext> spocartoes_ext { get; set; }
        public virtual DbSet<bancos> bancos { get; set; }
        public virtual DbSet<spodispositivos> spodispositivos { get; set; }
        public virtual DbSet<spomovime> spomovime { get; set; }
        public virtual DbSet<portalslides> portalslides { get; set; }
        public virtual DbSet<sponotimages> sponotimages { get; set; }
        public virtual DbSet<spoSDDEmissoes> spoSDDEmissoes { get; set; }
        public virtual DbSet<spoSDDEmissoesDetalhes> spoSDDEmissoesDetalhes { get; set; }
        public virtual DbSet<spoSDDEmissoesJustificacoes> spoSDDEmissoesJustificacoes { get; set; }
        public virtual DbSet<portalseccoes_images> portalseccoes_images { get; set; }
        public virtual DbSet<spocenimages> spocenimages { get; set; }
        public virtual DbSet<mposlog> mposlog { get; set; }
        public virtual DbSet<portalseccoessa_images> portalseccoessa_images { get; set; }
        public virtual DbSet<portalbilpacotes> portalbilpacotes { get; set; }
        /// <summary>
        /// Roles, UsersLogins, UsersPhotos, UsersRole and Users are ordinary sets like the others.
        /// The context gives them no special handling, so their entities share the same change
        /// tracker and the same SaveChanges transaction as the rest.
        /// </summary>
        public virtual DbSet<Roles> Roles { get; set; }
        public virtual DbSet<UsersLogins> UsersLogins { get; set; }
        public virtual DbSet<UsersPhotos> UsersPhotos { get; set; }
        public virtual DbSet<UsersRole> UsersRole { get; set; }
        public virtual DbSet<spodispositivosmodelos> spodispositivosmodelos { get; set; }
        public virtual DbSet<spoformularios_master> spoformularios_master { get; set; }
        public virtual DbSet<spomenu> spomenu { get; set; }
        public virtual DbSet<spousrmenu> spousrmenu { get; set; }
        public virtual DbSet<spousrprojectos> spousrprojectos { get; set; }
        public virtual DbSet<spoentlogos> spoentlogos { get; set; }
        public virtual DbSet<spodispositivosgrupos> spodispositivosgrupos { get; set; }
        public virtual DbSet<spoestcivil> spoestcivil { get; set; }
        public virtual DbSet<spogeneros> spogeneros { get; set; }
        public virtual DbSet<spohabilitacoes> spohabilitacoes { get; set; }
        public virtual DbSet<spohonorarios_hierarquia> spohonorarios_hierarquia { get; set; }
        public virtual DbSet<portalseccoessa> portalseccoessa { get; set; }
        public virtual DbSet<Users> Users { get; set; }
        public virtual DbSet<portalbilpacotes_traducoes> portalbilpacotes_traducoes { get; set; }
        public virtual DbSet<portalseccoessa_traducoes> portalseccoessa_traducoes { get; set; }
        public virtual DbSet<spoformularios_paginas> spoformularios_paginas { get; set; }
        public virtual DbSet<spoformularios_tipocampo> spoformularios_tipocampo { get; set; }
        public virtual DbSet<spofacturacaoprestadores_hierarquia> spofacturacaoprestadores_hierarquia { get; set; }
        public virtual DbSet<portalseccoes_traducoes> portalseccoes_traducoes { get; set; }
        public virtual DbSet<portalpacotes_traducoes> portalpacotes_traducoes { get; set; }
        public virtual DbSet<spofacturacaoprestadores_controloassinaturas> spofacturacaoprestadores_controloassinaturas { get; set; }
        public virtual DbSet<spofacturacaoprestadores_controlodetalhe> spofacturacaoprestadores_controlodetalhe { get; set; }
        /// <summary>
        /// SaveChanges sends one statement per Added, Modified or Deleted entity, not a bulk
        /// operation. AddRange is cheaper than many single Add calls because change detection runs
        /// once for the whole range instead of once per call.
        /// </summary>
        public virtual DbSet<spofacturacaoprestadores_controlomaster> spofacturacaoprestadores_controlomaster { get; set; }
        public virtual DbSet<spofacturacaoprestadores_rendascfg> spofacturacaoprestadores_rendascfg { get; set; }
        public virtual DbSet<spoinsadicionais> spoinsadicionais { get; set; }
        public virtual DbSet<spoprocessos> spoprocessos { get; set; }
        public virtual DbSet<spoterceiros_comissoes> spoterceiros_comissoes { get; set; }
        public virtual DbSet<spocolaboradorescontratos> spocolaboradorescontratos { get; set; }
        public virtual DbSet<portalpacotes_images> portalpacotes_images { get; set; }
        public virtual DbSet<spotcontratos> spotcontratos { get; set; }
        public virtual DbSet<portalseccoes> portalseccoes { get; set; }
        public virtual DbSet<spotaxsegmentos> spotaxsegmentos { get; set; }
        public virtual DbSet<spoorcamento_detalhe> spoorcamento_detalhe { get; set; }
        public virtual DbSet<spoorcamento_master> spoorcamento_master { get; set; }
        public virtual DbSet<sporubricasorcamentais> sporubricasorcamentais { get; set; }
        public virtual DbSet<sporubricasprojetos> sporubricasprojetos { get; set; }
        public virtual DbSet<spohonorarios_controloassinaturas> spohonorarios_controloassinaturas { get; set; }
        public virtual DbSet<spohonorarioslotacaoaulas> spohonorarioslotacaoaulas { get; set; }
        public virtual DbSet<spohonorariosvaloresapagar> spohonorariosvaloresapagar { get; set; }
        public virtual DbSet<sporectaxas> sporectaxas { get; set; }
        public virtual DbSet<portalbilpacotes_images> portalbilpacotes_images { get; set; }
        public virtual DbSet<spoagendamentoprocessos> spoagendamentoprocessos { get; set; }
        public virtual DbSet<sposaftmensal> sposaftmensal { get; set; }
        /// <summary>
        /// Local on a set exposes only the entities this instance already tracks, without running a
        /// query. It is the place where entities that have been added but not yet saved can be
        /// seen.
        /// </summary>
        public virtual DbSet<spohonorarios_detalhe> spohonorarios_detalhe { get; set; }
        public virtual DbSet<spoacordofamiliar> spoacordofamiliar { get; set; }
        public virtual DbSet<spoparentescos> spoparentescos { get; set; }
        public virtual DbSet<spoindusers> spoindusers { get; set; }
        public virtual DbSet<spowsstat> spowsstat { get; set; }
        public virtual DbSet<portalpacotes> portalpacotes { get; set; }
        public virtual DbSet<frmformularios_master> frmformularios_master { get; set; }
        public virtual DbSet<frmformularios_perguntas_respostaspossiveis> frmformularios_perguntas_respostaspossiveis { get; set; }
        public virtual DbSet<frmformularios_queries> frmformularios_queries { get; set; }
        public virtual DbSet<frmrespostas> frmrespostas { get; set; }
        public virtual DbSet<frmrespostas_blobs> frmrespostas_blobs { get; set; }
        public virtual DbSet<frmrespostas_master> frmrespostas_master { get; set; }
        public virtual DbSet<spoespera> spoespera { get; set; }
        /// <summary>
        /// v_spoCodPostal is declared like every other set. Whether inserts or updates through it
        /// succeed depends on how the mapping metadata maps its element type, not on this
        /// declaration.
        /// </summary>
        public virtual DbSet<v_spoCodPostal> v_spoCodPostal { get; set; }
        public virtual DbSet<frmformularios_perguntas_repostaspossiveis_traducoes> frmformularios_perguntas_repostaspossiveis_traducoes { get; set; }
        public virtual DbSet<frmformularios_perguntas_traducoes> frmformularios_perguntas_traducoes { get; set; }
        public virtual DbSet<frmformularios_perguntas> frmformularios_perguntas { get; set; }
        public virtual DbSet<sporecfotos> sporecfotos { get; set; }
        public virtual DbSet<spohorarios_recintos> spohorarios_recintos { get; set; }
        public virtual DbSet<spointcnt_drivers> spointcnt_drivers { get; set; }
        public virtual DbSet<spopromocoes_master> spopromocoes_master { get; set; }
        public virtual DbSet<spousrtaxas> spousrtaxas { get; set; }
        public virtual DbSet<AspNet_SqlCacheTablesForChangeNotification> AspNet_SqlCacheTablesForChangeNotification { get; set; }
        public virtual DbSet<bilicam> bilicam { get; set; }
        public virtual DbSet<bilsetores> bilsetores { get; set; }
        public virtual DbSet<cashdrolog> cashdrolog { get; set; }
        public virtual DbSet<medanexos> medanexos { get; set; }
        public virtual DbSet<meddeclaracaopessoal> meddeclaracaopessoal { get; set; }
        public virtual DbSet<medexamemedico> medexamemedico { get; set; }
        public virtual DbSet<mednoticias> mednoticias { get; set; }
        public virtual DbSet<medobservacoes> medobservacoes { get; set; }
        public virtual DbSet<mosconf> mosconf { get; set; }
        public virtual DbSet<mosconfgrp> mosconfgrp { get; set; }
        public virtual DbSet<mosdisplays> mosdisplays { get; set; }
        public virtual DbSet<mosdisplays_roleplay> mosdisplays_roleplay { get; set; }
        public virtual DbSet<mosdisplays_slides> mosdisplays_slides { get; set; }
        public virtual DbSet<olicenproj> olicenproj { get; set; }
        public virtual DbSet<oliescetarias> oliescetarias { get; set; }
        public virtual DbSet<olifederacoes> olifederacoes { get; set; }
        /// <summary>
        /// Include on a query against any set loads related entities in the same SQL statement, but
        /// only where the mapping defines that relation. Without Include, reading a navigation
        /// property either returns nothing loaded or, if lazy loading is enabled, issues a separate
        /// query per access.
        /// </summary>
        public virtual DbSet<poccentroscusto> poccentroscusto { get; set; }
        public virtual DbSet<pocplano> pocplano { get; set; }
        public virtual DbSet<portalagenda> portalagenda { get; set; }
        public virtual DbSet<portalareasinteresse> portalareasinteresse { get; set; }
        public virtual DbSet<portaldirectorionacional> portaldirectorionacional { get; set; }
        public virtual DbSet<portaldirnacareasint> portaldirnacareasint { get; set; }
        public virtual DbSet<portalparceiros> portalparceiros { get; set; }
        public virtual DbSet<portalsondagem_detalhe> portalsondagem_detalhe { get; set; }
        public virtual DbSet<portalsondagem_master> portalsondagem_master { get; set; }
        public virtual DbSet<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes { get; set; }
        public virtual DbSet<spoacrescimosabatimentos_horarios> spoacrescimosabatimentos_horarios { get; set; }
        public virtual DbSet<spoacrescimosabatimentos_master> spoacrescimosabatimentos_master { get; set; }
        public virtual DbSet<spoaltprecos_detalhes> spoaltprecos_detalhes { get; set; }
        public virtual DbSet<spoaltprecos_justificacao> spoaltprecos_justificacao { get; set; }
        public virtual DbSet<spoaltprecos_master> spoaltprecos_master { get; set; }
        public virtual DbSet<spoassembleias_detalhe> spoassembleias_detalhe { get; set; }
        public virtual DbSet<spoassembleias_master> spoassembleias_master { get; set; }
        public virtual DbSet<spoavaan_opcoes_detalhes> spoavaan_opcoes_detalhes { get; set; }
        public virtual DbSet<spoavaan_opcoes_grupos> spoavaan_opcoes_grupos { get; set; }
        public virtual DbSet<spoavaan_opcoes_master> spoavaan_opcoes_master { get; set; }
        public virtual DbSet<spoavaexercicio_equipamento> spoavaexercicio_equipamento { get; set; }
        public virtual DbSet<spoavaexercicios> spoavaexercicios { get; set; }
        public virtual DbSet<spoavagruposmusculares> spoavagruposmusculares { get; set; }
        public virtual DbSet<spoavaimages> spoavaimages { get; set; }
        /// <summary>
        /// The element type of each set must be an entity type in the mapping metadata. A type that
        /// is not in the model makes the set throw InvalidOperationException when it is first used,
        /// so declaring a set here is not enough on its own to reach a new table.
        /// </summary>
        public virtual DbSet<spoavaliacao> spoavaliacao { get; set; }
        public virtual DbSet<spoavaliacao_agenda_detalhe> spoavaliacao_agenda_detalhe { get; set; }
        public virtual DbSet<spoavaliacao_agenda_master> spoavaliacao_agenda_master { get; set; }
        public virtual DbSet<spoavaliacao_anamnese> spoavaliacao_anamnese { get; set; }
        public virtual DbSet<spoavaliacao_anamnese_v2> spoavaliacao_anamnese_v2 { get; set; }
        public virtual DbSet<spoavaliacao_biblioteca_detalhe> spoavaliacao_biblioteca_detalhe { get; set; }
        public virtual DbSet<spoavaliacao_biblioteca_grupos> spoavaliacao_biblioteca_grupos { get; set; }
        public virtual DbSet<spoavaliacao_biblioteca_master> spoavaliacao_biblioteca_master { get; set; }
        public virtual DbSet<spoavaliacao_calendario> spoavaliacao_calendario { get; set; }
        public virtual DbSet<spoavaliacao_modelo_detalhe> spoavaliacao_modelo_detalhe { get; set; }
        public virtual DbSet<spoavaliacao_modelo_master> spoavaliacao_modelo_master { get; set; }
        public virtual DbSet<spoavaliacao_opcoes> spoavaliacao_opcoes { get; set; }
        public virtual DbSet<spoavaliacao_topicos_grupos> spoavaliacao_topicos_grupos { get; set; }
        public virtual DbSet<spoavaprotocolos> spoavaprotocolos { get; set; }
        public virtual DbSet<spoavarefcintura> spoavarefcintura { get; set; }
        public virtual DbSet<spoavarefcinturaimc> spoavarefcinturaimc { get; set; }
        public virtual DbSet<spoavarefiac> spoavarefiac { get; set; }
        public virtual DbSet<spoavarefimc> spoavarefimc { get; set; }
        public virtual DbSet<spoavarefpressaoarterial> spoavarefpressaoarterial { get; set; }
        public virtual DbSet<spoavarefvo2> spoavarefvo2 { get; set; }
        public virtual DbSet<spoavasitreach> spoavasitreach { get; set; }
        public virtual DbSet<spoavatemplate_detalhe> spoavatemplate_detalhe { get; set; }
        public virtual DbSet<spoavatemplate_master> spoavatemplate_master { get; set; }
        public virtual DbSet<spoavatexercicio> spoavatexercicio { get; set; }
        public virtual DbSet<spoavatreinos_detalhe> spoavatreinos_detalhe { get; set; }
        public virtual DbSet<spoavatreinos_master> spoavatreinos_master { get; set; }
        public virtual DbSet<spoavaversoes> spoavaversoes { get; set; }
        /// <summary>
        /// Removing a set property does not unmap its table. The entity type stays in the model
        /// supplied by the metadata and can still be reached through Set&lt;T&gt;() on the context.
        /// </summary>
        public virtual DbSet<spocacifos> spocacifos { get; set; }
        public virtual DbSet<spocacifosetoalhas> spocacifosetoalhas { get; set; }
        public virtual DbSet<spocancelamentos_detalhe> spocancelamentos_detalhe { get; set; }
        public virtual DbSet<spocancelamentos_justificacao> spocancelamentos_justificacao { get; set; }
        public virtual DbSet<spocancelamentos_master> spocancelamentos_master { get; set; }
        public virtual DbSet<spocancinscricoes_detalhes> spocancinscricoes_detalhes { get; set; }
        public virtual DbSet<spocancinscricoes_master> spocancinscricoes_master { get; set; }
        public virtual DbSet<spocaregras> spocaregras { get; set; }
        public virtual DbSet<spocolaboradorescertificados> spocolaboradorescertificados { get; set; }
        public virtual DbSet<spocompetencias_detalhe> spocompetencias_detalhe { get; set; }
        public virtual DbSet<spocompetencias_master> spocompetencias_master { get; set; }
        public virtual DbSet<spoconfgrp> spoconfgrp { get; set; }
        public virtual DbSet<spocontactos> spocontactos { get; set; }
        public virtual DbSet<spocontroloacessosexterno> spocontroloacessosexterno { get; set; }
        public virtual DbSet<spodispositivosmensagens> spodispositivosmensagens { get; set; }
        public virtual DbSet<spodispositivosregras> spodispositivosregras { get; set; }
        public virtual DbSet<spodocumentos_desdobramento> spodocumentos_desdobramento { get; set; }
        /// <summary>
        /// If the mapping marks a column as a concurrency token, SaveChanges throws
        /// DbUpdateConcurrencyException when the row was changed since it was read. In that case
        /// none of the pending changes from this call are kept.
        /// </summary>
        public virtual DbSet<spodocumentos_dobs> spodocumentos_dobs { get; set; }
        public virtual DbSet<spodores> spodores { get; set; }
        public virtual DbSet<spoentestados> spoentestados { get; set; }
        public virtual DbSet<spoentsegmentos> spoentsegmentos { get; set; }
        public virtual DbSet<spoequimages> spoequimages { get; set; }
        public virtual DbSet<spoequipamentos> spoequipamentos { get; set; }
        public virtual DbSet<spoequipamentos_referencias> spoequipamentos_referencias { get; set; }
        public virtual DbSet<spoequipas> spoequipas { get; set; }
        public virtual DbSet<spoespeciais> spoespeciais { get; set; }
        public virtual DbSet<spoestados> spoestados { get; set; }
        public virtual DbSet<spoexclusoes> spoexclusoes { get; set; }
        public virtual DbSet<spoformularios_listaopcoes> spoformularios_listaopcoes { get; set; }
        public virtual DbSet<spoformularios_listas> spoformularios_listas { get; set; }
        public virtual DbSet<spogrupos> spogrupos { get; set; }
        public virtual DbSet<spogrupos_detalhe> spogrupos_detalhe { get; set; }
        public virtual DbSet<spohorarios_frequencias> spohorarios_frequencias { get; set; }
        public virtual DbSet<spoidentificadores> spoidentificadores { get; set; }
        /// <summary>
        /// Any set declared after this one follows the same rules as the rest. It needs a public
        /// setter so DbContext can assign it, and an element type that already exists in the
        /// mapping metadata.
        /// </summary>
        public virtual DbSet<spoindassinaturas> spoindassinaturas { get; set; }
    }
}
