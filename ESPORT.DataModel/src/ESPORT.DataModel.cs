/*
 * Exposes the database to Entity Framework 6 as one context, with a long list of DbSet properties
 * for LINQ queries and change tracking, plus four methods that run stored procedures through
 * function imports. DbContext finds every set when the context is constructed and assigns it a set
 * for that entity type, so callers never assign them. All four procedure wrappers follow one
 * pattern. Each nullable argument becomes an ObjectParameter carrying either its value or only its
 * CLR type, and the parameters are handed by name to ObjectContext.ExecuteFunction, which maps
 * each result row to a typed class. The sets and the procedures go through the same underlying
 * ObjectContext, so one context instance serves both.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    using ESPORT.Enums;
    using Shared.Utils.Extensions;

    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Each property is virtual, so a derived context or a test double can override it and
        /// return an in-memory set. DbContext finds every public DbSet property with a setter at
        /// construction and assigns it, so no property here needs an initializer. Queries written
        /// against a set are translated to SQL and run only when they are enumerated.
        /// </summary>
        public virtual DbSet<spoindicadordef> spoindicadordef { get; set; }
        public virtual DbSet<spoindicadorreg> spoindicadorreg { get; set; }
        public virtual DbSet<spoindicadorreg_detalhe> spoindicadorreg_detalhe { get; set; }
        public virtual DbSet<spoindicadortipos> spoindicadortipos { get; set; }
        public virtual DbSet<spoindretencao> spoindretencao { get; set; }
        public virtual DbSet<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual DbSet<spointcnt_camposdriver> spointcnt_camposdriver { get; set; }
        public virtual DbSet<spointcnt_detalhe> spointcnt_detalhe { get; set; }
        public virtual DbSet<spointcnt_erros> spointcnt_erros { get; set; }
        public virtual DbSet<spointcnt_master> spointcnt_master { get; set; }
        public virtual DbSet<spointcnt_tiposlinha> spointcnt_tiposlinha { get; set; }
        public virtual DbSet<spointfc_detalhe> spointfc_detalhe { get; set; }
        public virtual DbSet<spointfc_master> spointfc_master { get; set; }
        /// <summary>
        /// Building the model happens on the first use of the context. An entity type here with no
        /// key makes that first use throw, whichever set it happens to touch.
        /// </summary>
        public virtual DbSet<spolistagens> spolistagens { get; set; }
        public virtual DbSet<spologprocessos> spologprocessos { get; set; }
        public virtual DbSet<spomeiospagamentocnt> spomeiospagamentocnt { get; set; }
        public virtual DbSet<spomensdestinatarios> spomensdestinatarios { get; set; }
        public virtual DbSet<spomgm_detalhe> spomgm_detalhe { get; set; }
        public virtual DbSet<spomgm_master> spomgm_master { get; set; }
        public virtual DbSet<spomovaco> spomovaco { get; set; }
        public virtual DbSet<spomovlotacao> spomovlotacao { get; set; }
        public virtual DbSet<spomovvisitas> spomovvisitas { get; set; }
        public virtual DbSet<sponewsletters> sponewsletters { get; set; }
        public virtual DbSet<sponotifications> sponotifications { get; set; }
        public virtual DbSet<sponpsmails> sponpsmails { get; set; }
        public virtual DbSet<sponpsregisto> sponpsregisto { get; set; }
        public virtual DbSet<spoobjectivos> spoobjectivos { get; set; }
        public virtual DbSet<spopagamentos_notificacoes> spopagamentos_notificacoes { get; set; }
        public virtual DbSet<spopagamentos_online> spopagamentos_online { get; set; }
        public virtual DbSet<spoPagServErrosAvisos> spoPagServErrosAvisos { get; set; }
        public virtual DbSet<spopandemia> spopandemia { get; set; }
        public virtual DbSet<spopandemiacentros> spopandemiacentros { get; set; }
        public virtual DbSet<spopandemiadispositivos> spopandemiadispositivos { get; set; }
        public virtual DbSet<spopassback> spopassback { get; set; }
        public virtual DbSet<spoperfilespeciais> spoperfilespeciais { get; set; }
        public virtual DbSet<spoperfilindicadores> spoperfilindicadores { get; set; }
        public virtual DbSet<spoperfillistagens> spoperfillistagens { get; set; }
        public virtual DbSet<spoperfilmenu> spoperfilmenu { get; set; }
        public virtual DbSet<spoperfilprojectos> spoperfilprojectos { get; set; }
        public virtual DbSet<spoperfis> spoperfis { get; set; }
        public virtual DbSet<spopontos> spopontos { get; set; }
        public virtual DbSet<spopresencas> spopresencas { get; set; }
        public virtual DbSet<spoprodocumentos> spoprodocumentos { get; set; }
        public virtual DbSet<spoprograma_aulas> spoprograma_aulas { get; set; }
        public virtual DbSet<spoprograma_exercicios> spoprograma_exercicios { get; set; }
        public virtual DbSet<spoprograma_master> spoprograma_master { get; set; }
        public virtual DbSet<spoprograma_peravaliacao> spoprograma_peravaliacao { get; set; }
        public virtual DbSet<spopromimages> spopromimages { get; set; }
        public virtual DbSet<spoPromocaoContinente> spoPromocaoContinente { get; set; }
        public virtual DbSet<spopromocoes_detalhe> spopromocoes_detalhe { get; set; }
        public virtual DbSet<spoprospectent> spoprospectent { get; set; }
        public virtual DbSet<spoprospectsexcel> spoprospectsexcel { get; set; }
        public virtual DbSet<spoRecursos> spoRecursos { get; set; }
        public virtual DbSet<sporeembolsos_controloassinaturas> sporeembolsos_controloassinaturas { get; set; }
        public virtual DbSet<sporeembolsos_controlodetalhe> sporeembolsos_controlodetalhe { get; set; }
        public virtual DbSet<sporeembolsos_controlomaster> sporeembolsos_controlomaster { get; set; }
        public virtual DbSet<sporeembolsos_hierarquia> sporeembolsos_hierarquia { get; set; }
        public virtual DbSet<sporegioes> sporegioes { get; set; }
        public virtual DbSet<sporelatorios_cartoes_partilhados> sporelatorios_cartoes_partilhados { get; set; }
        public virtual DbSet<sporelatorios_config> sporelatorios_config { get; set; }
        public virtual DbSet<sporelatorios_config_cartoes> sporelatorios_config_cartoes { get; set; }
        public virtual DbSet<sporemuneracoes_detalhe> sporemuneracoes_detalhe { get; set; }
        public virtual DbSet<sporemuneracoes_erros> sporemuneracoes_erros { get; set; }
        public virtual DbSet<sporemuneracoes_horarios> sporemuneracoes_horarios { get; set; }
        public virtual DbSet<sporemuneracoes_justificacao> sporemuneracoes_justificacao { get; set; }
        public virtual DbSet<sporemuneracoes_master> sporemuneracoes_master { get; set; }
        public virtual DbSet<sporeservatemporaria> sporeservatemporaria { get; set; }
        public virtual DbSet<sporetencao> sporetencao { get; set; }
        public virtual DbSet<sporeversoes_controloassinaturas> sporeversoes_controloassinaturas { get; set; }
        public virtual DbSet<sporeversoes_controlodetalhe> sporeversoes_controlodetalhe { get; set; }
        public virtual DbSet<sporeversoes_controlomaster> sporeversoes_controlomaster { get; set; }
        public virtual DbSet<sporeversoes_hierarquia> sporeversoes_hierarquia { get; set; }
        public virtual DbSet<spoSDDErrosAvisos> spoSDDErrosAvisos { get; set; }
        public virtual DbSet<spoSDDPeriodos> spoSDDPeriodos { get; set; }
        public virtual DbSet<spoSDDReferencias> spoSDDReferencias { get; set; }
        public virtual DbSet<spoSDDReferenciasPeriodos> spoSDDReferenciasPeriodos { get; set; }
        public virtual DbSet<spoSelectDividasIndividoTempos_TMP> spoSelectDividasIndividoTempos_TMP { get; set; }
        public virtual DbSet<spoSEPAMotivosCobranca> spoSEPAMotivosCobranca { get; set; }
        public virtual DbSet<sposerversca> sposerversca { get; set; }
        public virtual DbSet<sposigma> sposigma { get; set; }
        public virtual DbSet<sposubstituicoes> sposubstituicoes { get; set; }
        public virtual DbSet<sposumarios> sposumarios { get; set; }
        public virtual DbSet<sposumarios_exercicios> sposumarios_exercicios { get; set; }
        public virtual DbSet<spotaxasequivalencias> spotaxasequivalencias { get; set; }
        public virtual DbSet<spotaxpacotes> spotaxpacotes { get; set; }
        public virtual DbSet<spotaxutilizacaolivre> spotaxutilizacaolivre { get; set; }
        public virtual DbSet<spotcertificados> spotcertificados { get; set; }
        public virtual DbSet<spotempblobs> spotempblobs { get; set; }
        public virtual DbSet<spotempGraphXML> spotempGraphXML { get; set; }
        public virtual DbSet<spotempmailsms> spotempmailsms { get; set; }
        public virtual DbSet<spotesteleitores> spotesteleitores { get; set; }
        public virtual DbSet<spotimecontrol> spotimecontrol { get; set; }
        public virtual DbSet<spotipohorario> spotipohorario { get; set; }
        public virtual DbSet<spotiposponto> spotiposponto { get; set; }
        public virtual DbSet<spotiposutilizacaolivre> spotiposutilizacaolivre { get; set; }
        public virtual DbSet<spotxmodels> spotxmodels { get; set; }
        public virtual DbSet<spousracessos> spousracessos { get; set; }
        public virtual DbSet<spousrespeciais> spousrespeciais { get; set; }
        public virtual DbSet<spousrindicadordef> spousrindicadordef { get; set; }
        public virtual DbSet<spousrmailsms> spousrmailsms { get; set; }
        public virtual DbSet<spouteestados> spouteestados { get; set; }
        public virtual DbSet<spoutesegmentos> spoutesegmentos { get; set; }
        public virtual DbSet<spoutilizacaolivre> spoutilizacaolivre { get; set; }
        public virtual DbSet<spoutilizacaolivreprecario> spoutilizacaolivreprecario { get; set; }
        public virtual DbSet<spovotos> spovotos { get; set; }
        public virtual DbSet<spowellness> spowellness { get; set; }
        public virtual DbSet<spowinservices> spowinservices { get; set; }
        public virtual DbSet<sysdiagrams> sysdiagrams { get; set; }
        public virtual DbSet<tabela_spec_suspensoesTaxasExcluidas> tabela_spec_suspensoesTaxasExcluidas { get; set; }
        public virtual DbSet<tips> tips { get; set; }
        public virtual DbSet<updates> updates { get; set; }
        public virtual DbSet<UsersClaim> UsersClaim { get; set; }
        public virtual DbSet<UsersLogin> UsersLogin { get; set; }
        public virtual DbSet<ViewState> ViewState { get; set; }
        /// <summary>
        /// Sets are matched to their database objects by entity type and mapping, not by their
        /// position in this list, so a new set can be declared anywhere in the class.
        /// </summary>
        public virtual DbSet<docs> docs { get; set; }

        public virtual DbSet<Slides> Slides { get; set; }

        public virtual DbSet<SlidesTranslations> SlidesTranslations { get; set; }

        public virtual DbSet<spocenproj_temp> spocenproj_temp { get; set; }
        public virtual DbSet<spodispositivos_temp> spodispositivos_temp { get; set; }
        public virtual DbSet<spofaq> spofaq { get; set; }
        public virtual DbSet<SPOINDASSINATURAS_BAK> SPOINDASSINATURAS_BAK { get; set; }
        public virtual DbSet<sposispositivos_temp> sposispositivos_temp { get; set; }
        public virtual DbSet<ulp> ulp { get; set; }
        public virtual DbSet<empresa> empresa { get; set; }
        public virtual DbSet<sponoticias_traducoes> sponoticias_traducoes { get; set; }
        public virtual DbSet<spovouchers_details> spovouchers_details { get; set; }
        public virtual DbSet<spovouchers_issued> spovouchers_issued { get; set; }
        public virtual DbSet<spovouchers> spovouchers { get; set; }
        public virtual DbSet<mailconfigtranslations> mailconfigtranslations { get; set; }
        public virtual DbSet<spointegracoes> spointegracoes { get; set; }
        public virtual DbSet<spoconcentimentotraducoes> spoconcentimentotraducoes { get; set; }
        /// <summary>
        /// Some sets are read-only in practice. A set is queried the same way whatever database
        /// object backs it, but whether SaveChanges can write to it depends on that object, not on
        /// anything declared here.
        /// </summary>
        public virtual DbSet<v_ClientDebts> v_ClientDebts { get; set; }
        public virtual DbSet<spoMBWAYSubcriptions> spoMBWAYSubcriptions { get; set; }
        public virtual DbSet<UsersToken> UsersToken { get; set; }
        public virtual DbSet<portalseccoesapp> portalseccoesapp { get; set; }
        public virtual DbSet<portalseccoesapp_imagens> portalseccoesapp_imagens { get; set; }
        public virtual DbSet<portalseccoesapp_traducoes> portalseccoesapp_traducoes { get; set; }
        /// <summary>
        /// Like every set here, these return tracked entities by default. Read-only reporting
        /// queries can call AsNoTracking to skip the change tracker's snapshot of each row.
        /// </summary>
        public virtual DbSet<v_ReportingCancelamentosAgendados> v_ReportingCancelamentosAgendados { get; set; }
        public virtual DbSet<v_ReportingHorarioTurma> v_ReportingHorarioTurma { get; set; }
        public virtual DbSet<v_ReportingInscricao> v_ReportingInscricao { get; set; }
        public virtual DbSet<v_ReportingListaEspera> v_ReportingListaEspera { get; set; }
        public virtual DbSet<v_ReportingSeguro> v_ReportingSeguro { get; set; }
        public virtual DbSet<v_ReportingUtentesAniversariantes> v_ReportingUtentesAniversariantes { get; set; }
        public virtual DbSet<v_ReportingUtentesAtividadesRegulares> v_ReportingUtentesAtividadesRegulares { get; set; }
        public virtual DbSet<v_ReportingUtentesAulasDeGrupo> v_ReportingUtentesAulasDeGrupo { get; set; }
        public virtual DbSet<v_ReportingUtentesComQuinzenas_Semanas> v_ReportingUtentesComQuinzenas_Semanas { get; set; }
        public virtual DbSet<v_ReportingUtentesComServicosPT> v_ReportingUtentesComServicosPT { get; set; }
        public virtual DbSet<v_ReportingUtentesComSuspensoes> v_ReportingUtentesComSuspensoes { get; set; }
        public virtual DbSet<v_ReportingUtentesDevedores> v_ReportingUtentesDevedores { get; set; }
        public virtual DbSet<v_ReportingUtentesEmLivreTransito> v_ReportingUtentesEmLivreTransito { get; set; }
        public virtual DbSet<v_ReportingUtentesEstado> v_ReportingUtentesEstado { get; set; }
        public virtual DbSet<v_ReportingUtentesInscritosEmUtilizacaoLivre> v_ReportingUtentesInscritosEmUtilizacaoLivre { get; set; }
        public virtual DbSet<spohonorarios_acertos> spohonorarios_acertos { get; set; }
        public virtual DbSet<spohonorarios_tiposacerto> spohonorarios_tiposacerto { get; set; }
        public virtual DbSet<spohonorarios_justificacoes> spohonorarios_justificacoes { get; set; }
        public virtual DbSet<spodocumentos_detalheDD> spodocumentos_detalheDD { get; set; }
        public virtual DbSet<spodocumentos_ivaDD> spodocumentos_ivaDD { get; set; }
        public virtual DbSet<spodocumentos_justificacaoDD> spodocumentos_justificacaoDD { get; set; }
        public virtual DbSet<spodocumentos_masterDD> spodocumentos_masterDD { get; set; }
        public virtual DbSet<spodocumentos_mpagDD> spodocumentos_mpagDD { get; set; }
        public virtual DbSet<spomovimeoffline> spomovimeoffline { get; set; }
        public virtual DbSet<portalmenu> portalmenu { get; set; }
        public virtual DbSet<manindicador> manindicador { get; set; }
        public virtual DbSet<maninstalacao> maninstalacao { get; set; }
        public virtual DbSet<manregisto> manregisto { get; set; }

        /// <summary>
        /// Runs the spo_WS_selectProjectoTaxas function import with seven filters and returns its
        /// rows as spo_WS_selectProjectoTaxas_Result objects. Any filter passed as null reaches the
        /// procedure as a database null. The returned ObjectResult can be enumerated only once, so
        /// call ToList before iterating it a second time.
        /// </summary>
        public virtual ObjectResult<spo_WS_selectProjectoTaxas_Result> spo_WS_selectProjectoTaxas(string cEN_IDs, Guid? pRO_ID, Guid? tAX_ID, int? sEG_ID, Guid? iND_ID, DateTime? dATA, int? iDADE)
        {
            // A typed ObjectParameter with no value carries a null value plus its CLR type. The
            // type is needed because null alone gives the provider no data type for the parameter.
            // For example, cEN_IDs = null yields CEN_IDs typed as string with a null value, while
            // cEN_IDs = "x" yields CEN_IDs with the value "x".
            var cEN_IDsParameter = cEN_IDs != null ?
                new ObjectParameter("CEN_IDs", cEN_IDs) :
                new ObjectParameter("CEN_IDs", typeof(string));

            // For a Guid? argument, HasValue decides the branch. A present value is boxed as a
            // plain Guid, and an absent one becomes a null typed as Guid.
            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(Guid));

            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(Guid));

            var sEG_IDParameter = sEG_ID.HasValue ?
                new ObjectParameter("SEG_ID", sEG_ID) :
                new ObjectParameter("SEG_ID", typeof(int));

            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(Guid));

            // This method does no conversion on dATA. Its Kind and time of day are handed on
            // exactly as the caller supplied them.
            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(DateTime));

            // This method applies no range check to iDADE, so zero or negative values are sent as
            // given.
            var iDADEParameter = iDADE.HasValue ?
                new ObjectParameter("IDADE", iDADE) :
                new ObjectParameter("IDADE", typeof(int));

            // The cast to IObjectContextAdapter reaches the ObjectContext underlying this
            // DbContext, which is where function imports are executed. The name string must match
            // a function import in the model, and the parameter names must match its declared
            // parameters, or the call throws before anything runs. The procedure executes now, its
            // rows are read as the result is enumerated, and the connection stays in use until
            // that finishes or the result is disposed.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_WS_selectProjectoTaxas_Result>("spo_WS_selectProjectoTaxas", cEN_IDsParameter, pRO_IDParameter, tAX_IDParameter, sEG_IDParameter, iND_IDParameter, dATAParameter, iDADEParameter);
        }

        /// <summary>
        /// Runs spo_selectInscreverProjecto for one CEN_ID value, with sO_COM_TAXAS forwarded as a
        /// nullable bool. It uses the same null-to-typed-parameter pattern as the other wrappers
        /// and returns the same single-enumeration kind of result.
        /// </summary>
        public virtual ObjectResult<spo_selectInscreverProjecto_Result> spo_selectInscreverProjecto(string cEN_ID, bool? sO_COM_TAXAS)
        {
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));

            // Three states reach the procedure: true, false, or null when the caller passes no
            // value. For example, spo_selectInscreverProjecto(cenId, null) sends SO_COM_TAXAS as a
            // null typed as bool, which is distinct from false.
            var sO_COM_TAXASParameter = sO_COM_TAXAS.HasValue ?
                new ObjectParameter("SO_COM_TAXAS", sO_COM_TAXAS) :
                new ObjectParameter("SO_COM_TAXAS", typeof(bool));

            // Both parameters are passed in the order they are declared, next to the function
            // name.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectInscreverProjecto_Result>("spo_selectInscreverProjecto", cEN_IDParameter, sO_COM_TAXASParameter);
        }

        /// <summary>
        /// Wraps spo_selectInscreverTaxa with six inputs. Result rows are mapped to
        /// spo_selectInscreverTaxa_Result by column name, so a column the result type expects but
        /// the rows lack makes materialization throw when the rows are read.
        /// </summary>
        public virtual ObjectResult<spo_selectInscreverTaxa_Result> spo_selectInscreverTaxa(string cEN_ID, Guid? pRO_ID, int? pRO_NIVEL, Guid? iND_ID, int? iND_SEGID, bool? iNSCRICAO)
        {
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(Guid));

            // pRO_NIVEL and iND_SEGID are both int? and each is checked on its own. Passing one
            // and not the other sends a value and a typed null side by side.
            var pRO_NIVELParameter = pRO_NIVEL.HasValue ?
                new ObjectParameter("PRO_NIVEL", pRO_NIVEL) :
                new ObjectParameter("PRO_NIVEL", typeof(int));

            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(Guid));

            var iND_SEGIDParameter = iND_SEGID.HasValue ?
                new ObjectParameter("IND_SEGID", iND_SEGID) :
                new ObjectParameter("IND_SEGID", typeof(int));

            // iNSCRICAO, like every bool? in these wrappers, is sent as null rather than false
            // when the caller gives no value.
            var iNSCRICAOParameter = iNSCRICAO.HasValue ?
                new ObjectParameter("INSCRICAO", iNSCRICAO) :
                new ObjectParameter("INSCRICAO", typeof(bool));

            // The dispatch is the same as in the other wrappers; only the function name, the
            // parameter list and the result type differ.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectInscreverTaxa_Result>("spo_selectInscreverTaxa", cEN_IDParameter, pRO_IDParameter, pRO_NIVELParameter, iND_IDParameter, iND_SEGIDParameter, iNSCRICAOParameter);
        }

        /// <summary>
        /// Wraps spo_selectInscreverTaxaHorarios, the widest of the four wrappers, with nine inputs
        /// mixing strings, Guids, an int, a date and two flags. Each input is nullable on its own.
        /// A caller can pass, say, cEN_ID, pRO_ID and dATA_INICIO and leave the other six null, and
        /// all six reach the procedure as typed nulls.
        /// </summary>
        public virtual ObjectResult<spo_selectInscreverTaxaHorarios_Result> spo_selectInscreverTaxaHorarios(string cEN_ID, Guid? pRO_ID, Guid? tAX_ID, string tAX_UNIDUT, int? tAX_NDIAS, DateTime? dATA_INICIO, bool? sELFSERVICE, Guid? iND_ID, bool? lISTAESPERA)
        {
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(Guid));

            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(Guid));

            // Strings use a reference null check instead of HasValue, since string is already a
            // nullable reference type.
            var tAX_UNIDUTParameter = tAX_UNIDUT != null ?
                new ObjectParameter("TAX_UNIDUT", tAX_UNIDUT) :
                new ObjectParameter("TAX_UNIDUT", typeof(string));

            // tAX_NDIAS is forwarded without checks, so zero or negative day counts are sent as
            // given.
            var tAX_NDIASParameter = tAX_NDIAS.HasValue ?
                new ObjectParameter("TAX_NDIAS", tAX_NDIAS) :
                new ObjectParameter("TAX_NDIAS", typeof(int));

            var dATA_INICIOParameter = dATA_INICIO.HasValue ?
                new ObjectParameter("DATA_INICIO", dATA_INICIO) :
                new ObjectParameter("DATA_INICIO", typeof(DateTime));

            // sELFSERVICE and lISTAESPERA are independent flags. Each one passes true, false or
            // null through separately, so one being absent does not affect the other.
            var sELFSERVICEParameter = sELFSERVICE.HasValue ?
                new ObjectParameter("SELFSERVICE", sELFSERVICE) :
                new ObjectParameter("SELFSERVICE", typeof(bool));

            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(Guid));

            var lISTAESPERAParameter = lISTAESPERA.HasValue ?
                new ObjectParameter("LISTAESPERA", lISTAESPERA) :
                new ObjectParameter("LISTAESPERA", typeof(bool));

            // All nine parameters are handed over together. The returned ObjectResult must be
            // consumed or disposed for the underlying reader to release the connection.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectInscreverTaxaHorarios_Result>("spo_selectInscreverTaxaHorarios", cEN_IDParameter, pRO_IDParameter, tAX_IDParameter, tAX_UNIDUTParameter, tAX_NDIASParameter, dATA_INICIOParameter, sELFSERVICEParameter, iND_IDParameter, lISTAESPERAParameter);
        }
    }
}
