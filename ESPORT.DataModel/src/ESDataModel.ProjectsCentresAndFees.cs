/*
 * Exposes a set of database stored procedures as typed methods on the ESDataModel context, so
 * callers pass ordinary CLR values instead of building commands by hand. Every method follows the
 * same path: each argument is wrapped in an ObjectParameter named after the procedure's parameter,
 * a missing argument becomes a parameter that carries only its CLR type, and all of them are
 * handed to ExecuteFunction on the ObjectContext beneath this DbContext. Most methods return an
 * ObjectResult of a matching result type, while spo_deleteTaxa and spo_anonymizeIndividuos return
 * an int. The methods share no state beyond the context and its connection, and none needs another
 * to be called first.
 */
using System;
using System.Data.Entity;

namespace ESPORT.DataModel
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Runs spo_selectDividasEntidade with ten input values plus valorTotalEmDivida, an
        /// ObjectParameter that the caller creates and owns. It is passed through untouched so the
        /// procedure can write a value back into it. With EF function imports, an output
        /// parameter's Value is filled in only after the returned rows have been read to the end.
        /// Callers should therefore enumerate the result, for example with ToList, before reading
        /// valorTotalEmDivida.Value, or they will see no value yet.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectDividasEntidade_Result> spo_selectDividasEntidade(Nullable<bool> responsabilidades, Nullable<System.Guid> entID, Nullable<System.DateTime> dataApuramento, Nullable<System.DateTime> dataDividas, string cprCenID, Nullable<System.Guid> proID, Nullable<System.Guid> insID, Nullable<bool> considerarDocs, Nullable<bool> ignoraSelect, Nullable<System.DateTime> dataSimulacao, System.Data.Entity.Core.Objects.ObjectParameter valorTotalEmDivida)
        {
            // When the Nullable has a value, the parameter holds it. When HasValue is false, the
            // type-only constructor is used instead, which gives a parameter with no value but a
            // declared bool type. The provider then sends that as a database NULL. For example,
            // responsabilidades = true sends true, and responsabilidades = null sends a NULL typed
            // as bool. Every argument in this file is built the same way.
            var responsabilidadesParameter = responsabilidades.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Responsabilidades", responsabilidades) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Responsabilidades", typeof(bool));

            var entIDParameter = entID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("EntID", entID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("EntID", typeof(System.Guid));

            // The two dates are independent: dataApuramento can be supplied while dataDividas is
            // null, and each is sent exactly as given, with no comparison or adjustment made here.
            var dataApuramentoParameter = dataApuramento.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DataApuramento", dataApuramento) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DataApuramento", typeof(System.DateTime));

            var dataDividasParameter = dataDividas.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DataDividas", dataDividas) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DataDividas", typeof(System.DateTime));

            // A string is a reference type, so the test here is != null rather than HasValue. An
            // empty string is not null, so it is sent as an empty string and not as a NULL.
            var cprCenIDParameter = cprCenID != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CprCenID", cprCenID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CprCenID", typeof(string));

            var proIDParameter = proID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("ProID", proID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("ProID", typeof(System.Guid));

            var insIDParameter = insID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("InsID", insID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("InsID", typeof(System.Guid));

            var considerarDocsParameter = considerarDocs.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("ConsiderarDocs", considerarDocs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("ConsiderarDocs", typeof(bool));

            var ignoraSelectParameter = ignoraSelect.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("ignoraSelect", ignoraSelect) :
                new System.Data.Entity.Core.Objects.ObjectParameter("ignoraSelect", typeof(bool));

            var dataSimulacaoParameter = dataSimulacao.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DataSimulacao", dataSimulacao) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DataSimulacao", typeof(System.DateTime));

            // The cast to IObjectContextAdapter reaches the ObjectContext wrapped by this
            // DbContext, because DbContext offers no ExecuteFunction of its own. The generic
            // argument tells EF which type to materialize each row into. The command runs at this
            // call, but rows are built only as the ObjectResult is enumerated, and an ObjectResult
            // can be enumerated only once. The parameters are listed in the same order as the
            // method's own arguments, with the caller's output parameter last.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectDividasEntidade_Result>("spo_selectDividasEntidade", responsabilidadesParameter, entIDParameter, dataApuramentoParameter, dataDividasParameter, cprCenIDParameter, proIDParameter, insIDParameter, considerarDocsParameter, ignoraSelectParameter, dataSimulacaoParameter, valorTotalEmDivida);
        }

        /// <summary>
        /// Runs spo_selectProjectosHierarquiaAbaixoSemCentro with a project id, a date and the
        /// inactivos flag, and returns its rows as
        /// spo_selectProjectosHierarquiaAbaixoSemCentro_Result. Any of the three may be null, and
        /// each null reaches the procedure as a typed NULL, leaving the procedure to decide what a
        /// missing filter means.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectProjectosHierarquiaAbaixoSemCentro_Result> spo_selectProjectosHierarquiaAbaixoSemCentro(Nullable<System.Guid> pRO_ID, Nullable<System.DateTime> dATA, Nullable<bool> inactivos)
        {
            // When pRO_ID is null, a Guid-typed parameter with no value is created, so the
            // procedure sees NULL for PRO_ID rather than some placeholder id.
            var pRO_IDParameter = pRO_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", pRO_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", typeof(System.Guid));

            var dATAParameter = dATA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", dATA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", typeof(System.DateTime));

            var inactivosParameter = inactivos.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Inactivos", inactivos) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Inactivos", typeof(bool));

            // The names given to the ObjectParameters above must stay in step with the parameters
            // declared for this function import. If a name is renamed on only one side, this call
            // no longer lines up with the procedure.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectProjectosHierarquiaAbaixoSemCentro_Result>("spo_selectProjectosHierarquiaAbaixoSemCentro", pRO_IDParameter, dATAParameter, inactivosParameter);
        }

        /// <summary>
        /// Runs spo_selectCentrosProjectosHorariosIntervaloIdades with eight inputs: a string
        /// centre id, a project id, a start date, two bool flags, an individual id and an int age
        /// range. The method does not check that iDADEMIN is at most iDADEMAX; both bounds go to
        /// the procedure exactly as given.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectCentrosProjectosHorariosIntervaloIdades_Result> spo_selectCentrosProjectosHorariosIntervaloIdades(string cEN_ID, Nullable<System.Guid> pRO_ID, Nullable<System.DateTime> dATA_INICIO, Nullable<bool> uMDIA, Nullable<bool> sELFSERVICE, Nullable<System.Guid> iND_ID, Nullable<int> iDADEMIN, Nullable<int> iDADEMAX)
        {
            // The centre id here is a string, unlike the Guid ids around it, so it follows the !=
            // null test. An empty string is sent as it is.
            var cEN_IDParameter = cEN_ID != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", cEN_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", typeof(string));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", pRO_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", typeof(System.Guid));

            var dATA_INICIOParameter = dATA_INICIO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA_INICIO", dATA_INICIO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA_INICIO", typeof(System.DateTime));

            var uMDIAParameter = uMDIA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("UMDIA", uMDIA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("UMDIA", typeof(bool));

            var sELFSERVICEParameter = sELFSERVICE.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SELFSERVICE", sELFSERVICE) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SELFSERVICE", typeof(bool));

            var iND_IDParameter = iND_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", iND_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", typeof(System.Guid));

            // The two age bounds are handled separately. For example, iDADEMIN = 6 with iDADEMAX =
            // null sends 6 and a NULL typed as int, and leaving both null sends two typed NULLs.
            var iDADEMINParameter = iDADEMIN.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IDADEMIN", iDADEMIN) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IDADEMIN", typeof(int));

            var iDADEMAXParameter = iDADEMAX.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IDADEMAX", iDADEMAX) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IDADEMAX", typeof(int));

            // The rows come back as spo_selectCentrosProjectosHorariosIntervaloIdades_Result, in
            // whatever order the procedure produces them, and the ObjectResult can be read only
            // once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectCentrosProjectosHorariosIntervaloIdades_Result>("spo_selectCentrosProjectosHorariosIntervaloIdades", cEN_IDParameter, pRO_IDParameter, dATA_INICIOParameter, uMDIAParameter, sELFSERVICEParameter, iND_IDParameter, iDADEMINParameter, iDADEMAXParameter);
        }

        /// <summary>
        /// Runs spo_selectEncerramentos for one centre id string over a DATAINI to DATAFIM window,
        /// plus the inactivos flag. No check is made that dATAINI precedes dATAFIM, and either end
        /// may be null on its own.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectEncerramentos_Result> spo_selectEncerramentos(string cENID, Nullable<System.DateTime> dATAINI, Nullable<System.DateTime> dATAFIM, Nullable<bool> inactivos)
        {
            var cENIDParameter = cENID != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CENID", cENID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CENID", typeof(string));

            // Each DateTime is passed with its full value, time part included. Nothing here
            // truncates it to a date.
            var dATAINIParameter = dATAINI.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATAINI", dATAINI) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATAINI", typeof(System.DateTime));

            var dATAFIMParameter = dATAFIM.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATAFIM", dATAFIM) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATAFIM", typeof(System.DateTime));

            var inactivosParameter = inactivos.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Inactivos", inactivos) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Inactivos", typeof(bool));

            // Returns the procedure's rows as spo_selectEncerramentos_Result. As with every
            // ObjectResult, materialize it, for example with ToList, if it must be read more than
            // once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectEncerramentos_Result>("spo_selectEncerramentos", cENIDParameter, dATAINIParameter, dATAFIMParameter, inactivosParameter);
        }

        /// <summary>
        /// Runs spo_WS_selectIndividuoHorariosCheckin for a centre id string, an individual id and
        /// a date, and returns typed rows. A null for any of the three is sent as a typed NULL
        /// rather than being rejected here.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_WS_selectIndividuoHorariosCheckin_Result> spo_WS_selectIndividuoHorariosCheckin(string cEN_ID, Nullable<System.Guid> iND_ID, Nullable<System.DateTime> dATA)
        {
            var cEN_IDParameter = cEN_ID != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", cEN_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", typeof(string));

            var iND_IDParameter = iND_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", iND_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", typeof(System.Guid));

            var dATAParameter = dATA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", dATA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", typeof(System.DateTime));

            // The procedure name string passed to ExecuteFunction is what selects the function
            // import. The generic type must match the result type declared for that import, or
            // materialization fails at this call.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_WS_selectIndividuoHorariosCheckin_Result>("spo_WS_selectIndividuoHorariosCheckin", cEN_IDParameter, iND_IDParameter, dATAParameter);
        }

        /// <summary>
        /// Runs spo_selectProjectosSub with a single project id, passed under the parameter name
        /// idprojpai. A null id is sent as a NULL typed as Guid.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectProjectosSub_Result> spo_selectProjectosSub(Nullable<System.Guid> idprojpai)
        {
            var idprojpaiParameter = idprojpai.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("idprojpai", idprojpai) :
                new System.Data.Entity.Core.Objects.ObjectParameter("idprojpai", typeof(System.Guid));

            // The one parameter is passed alone, and the rows come back as
            // spo_selectProjectosSub_Result, readable once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectProjectosSub_Result>("spo_selectProjectosSub", idprojpaiParameter);
        }

        /// <summary>
        /// Runs spo_selectProjetoCentroTaxas with a user id, a centre id string, a project id, a
        /// date and a TAX_STATUS flag. The user id is passed along like any other filter; this
        /// method makes no decision of its own based on it.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectProjetoCentroTaxas_Result> spo_selectProjetoCentroTaxas(Nullable<System.Guid> idUser, string cEN_ID, Nullable<System.Guid> pRO_ID, Nullable<System.DateTime> dATA, Nullable<bool> tAX_STATUS)
        {
            var idUserParameter = idUser.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IdUser", idUser) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IdUser", typeof(System.Guid));

            var cEN_IDParameter = cEN_ID != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", cEN_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", typeof(string));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", pRO_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", typeof(System.Guid));

            var dATAParameter = dATA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", dATA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", typeof(System.DateTime));

            // tAX_STATUS is a three-state input: true and false are sent as given, and null is
            // sent as a bool-typed NULL.
            var tAX_STATUSParameter = tAX_STATUS.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_STATUS", tAX_STATUS) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_STATUS", typeof(bool));

            // The five parameters are passed in the same order as the method's arguments, and the
            // rows are materialized into spo_selectProjetoCentroTaxas_Result.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectProjetoCentroTaxas_Result>("spo_selectProjetoCentroTaxas", idUserParameter, cEN_IDParameter, pRO_IDParameter, dATAParameter, tAX_STATUSParameter);
        }

        /// <summary>
        /// Runs spo_deleteTaxa, which returns no rows. It takes a user id, a tax id and the tODAS
        /// flag.
        /// </summary>
        public virtual int spo_deleteTaxa(Nullable<System.Guid> iDUSER, Nullable<System.Guid> tAX_ID, Nullable<bool> tODAS)
        {
            var iDUSERParameter = iDUSER.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IDUSER", iDUSER) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IDUSER", typeof(System.Guid));

            var tAX_IDParameter = tAX_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_ID", tAX_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_ID", typeof(System.Guid));

            // tODAS may be null, which sends a bool-typed NULL. The meaning of that case rests
            // with the procedure, not with this method.
            var tODASParameter = tODAS.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TODAS", tODAS) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TODAS", typeof(bool));

            // The non-generic ExecuteFunction overload runs the procedure at once and returns the
            // rows-affected count that the command reports, rather than any result set.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_deleteTaxa", iDUSERParameter, tAX_IDParameter, tODASParameter);
        }

        /// <summary>
        /// Runs spo_WS_selectCentrosProjectosTaxas. Here centre and project ids arrive as single
        /// strings, each paired with a separate splitter string. This method passes all four
        /// strings on unchanged, so no splitting, trimming or validation of the lists happens on
        /// the C# side.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_WS_selectCentrosProjectosTaxas_Result> spo_WS_selectCentrosProjectosTaxas(string cEN_IDs, string cENsSplitter, string pRO_IDs, string pROsSplitter, string tAX_UNIDUT, Nullable<bool> sELFSERVICE, Nullable<bool> gET_CHILDREN, Nullable<System.Guid> iND_ID)
        {
            // A null list and its splitter are handled separately, so cEN_IDs = null with a
            // non-null cENsSplitter sends a NULL list and a real splitter.
            var cEN_IDsParameter = cEN_IDs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", cEN_IDs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", typeof(string));

            var cENsSplitterParameter = cENsSplitter != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CENsSplitter", cENsSplitter) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CENsSplitter", typeof(string));

            var pRO_IDsParameter = pRO_IDs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_IDs", pRO_IDs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_IDs", typeof(string));

            var pROsSplitterParameter = pROsSplitter != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PROsSplitter", pROsSplitter) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PROsSplitter", typeof(string));

            // tAX_UNIDUT is another plain string. A null is sent as a NULL and an empty string as
            // an empty string.
            var tAX_UNIDUTParameter = tAX_UNIDUT != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_UNIDUT", tAX_UNIDUT) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_UNIDUT", typeof(string));

            var sELFSERVICEParameter = sELFSERVICE.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SELFSERVICE", sELFSERVICE) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SELFSERVICE", typeof(bool));

            var gET_CHILDRENParameter = gET_CHILDREN.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("GET_CHILDREN", gET_CHILDREN) :
                new System.Data.Entity.Core.Objects.ObjectParameter("GET_CHILDREN", typeof(bool));

            var iND_IDParameter = iND_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", iND_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", typeof(System.Guid));

            // The eight parameters are passed in argument order, and the rows are read lazily as
            // spo_WS_selectCentrosProjectosTaxas_Result.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_WS_selectCentrosProjectosTaxas_Result>("spo_WS_selectCentrosProjectosTaxas", cEN_IDsParameter, cENsSplitterParameter, pRO_IDsParameter, pROsSplitterParameter, tAX_UNIDUTParameter, sELFSERVICEParameter, gET_CHILDRENParameter, iND_IDParameter);
        }

        /// <summary>
        /// Runs spo_WS_selectProjectos with the same delimited centre and project id strings and
        /// their splitters, plus an int SEG_ID, a TIPO string, the GET_CHILDREN flag and an age in
        /// years. Each value is sent as given.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_WS_selectProjectos_Result> spo_WS_selectProjectos(string cEN_IDs, string cENsSplitter, string pRO_IDs, string pROsSplitter, Nullable<int> sEG_ID, string tIPO, Nullable<bool> gET_CHILDREN, Nullable<int> iDADE_ANOS)
        {
            var cEN_IDsParameter = cEN_IDs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", cEN_IDs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", typeof(string));

            var cENsSplitterParameter = cENsSplitter != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CENsSplitter", cENsSplitter) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CENsSplitter", typeof(string));

            var pRO_IDsParameter = pRO_IDs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_IDs", pRO_IDs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_IDs", typeof(string));

            var pROsSplitterParameter = pROsSplitter != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PROsSplitter", pROsSplitter) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PROsSplitter", typeof(string));

            // SEG_ID is an int, so a missing value becomes a parameter typed as int with no value.
            // It is not sent as zero.
            var sEG_IDParameter = sEG_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SEG_ID", sEG_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SEG_ID", typeof(int));

            var tIPOParameter = tIPO != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TIPO", tIPO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TIPO", typeof(string));

            var gET_CHILDRENParameter = gET_CHILDREN.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("GET_CHILDREN", gET_CHILDREN) :
                new System.Data.Entity.Core.Objects.ObjectParameter("GET_CHILDREN", typeof(bool));

            var iDADE_ANOSParameter = iDADE_ANOS.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IDADE_ANOS", iDADE_ANOS) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IDADE_ANOS", typeof(int));

            // Rows come back as spo_WS_selectProjectos_Result. The call runs immediately, while
            // materialization waits until enumeration.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_WS_selectProjectos_Result>("spo_WS_selectProjectos", cEN_IDsParameter, cENsSplitterParameter, pRO_IDsParameter, pROsSplitterParameter, sEG_IDParameter, tIPOParameter, gET_CHILDRENParameter, iDADE_ANOSParameter);
        }

        /// <summary>
        /// Runs spo_WS_selectRecintosCentros with a delimited centre id string and its splitter, a
        /// REC_ID, an int SEG_ID and a project id. All five inputs may be null independently of
        /// each other.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_WS_selectRecintosCentros_Result> spo_WS_selectRecintosCentros(string cEN_IDs, string cENsSplitter, Nullable<System.Guid> rEC_ID, Nullable<int> sEG_ID, Nullable<System.Guid> pRO_ID)
        {
            var cEN_IDsParameter = cEN_IDs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", cEN_IDs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", typeof(string));

            var cENsSplitterParameter = cENsSplitter != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CENsSplitter", cENsSplitter) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CENsSplitter", typeof(string));

            var rEC_IDParameter = rEC_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("REC_ID", rEC_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("REC_ID", typeof(System.Guid));

            var sEG_IDParameter = sEG_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("SEG_ID", sEG_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("SEG_ID", typeof(int));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", pRO_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", typeof(System.Guid));

            // The five parameters follow argument order, and the result is an ObjectResult of
            // spo_WS_selectRecintosCentros_Result, readable once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_WS_selectRecintosCentros_Result>("spo_WS_selectRecintosCentros", cEN_IDsParameter, cENsSplitterParameter, rEC_IDParameter, sEG_IDParameter, pRO_IDParameter);
        }

        /// <summary>
        /// Runs spo_WS_selectCentros with just the delimited centre id string and its splitter,
        /// both passed unchanged.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_WS_selectCentros_Result> spo_WS_selectCentros(string cEN_IDs, string cENsSplitter)
        {
            var cEN_IDsParameter = cEN_IDs != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", cEN_IDs) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_IDs", typeof(string));

            var cENsSplitterParameter = cENsSplitter != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CENsSplitter", cENsSplitter) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CENsSplitter", typeof(string));

            // Returns typed rows. With both strings null, the procedure receives two string-typed
            // NULLs.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_WS_selectCentros_Result>("spo_WS_selectCentros", cEN_IDsParameter, cENsSplitterParameter);
        }

        /// <summary>
        /// Runs spo_anonymizeIndividuos for an individual id, a user id and an int TipoAnon. Like
        /// spo_deleteTaxa, it uses the non-generic overload and reads no rows back.
        /// </summary>
        public virtual int spo_anonymizeIndividuos(Nullable<System.Guid> iND_ID, Nullable<System.Guid> userId, Nullable<int> tipoAnon)
        {
            var iND_IDParameter = iND_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", iND_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", typeof(System.Guid));

            var userIdParameter = userId.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("UserId", userId) :
                new System.Data.Entity.Core.Objects.ObjectParameter("UserId", typeof(System.Guid));

            // tipoAnon is sent as the int given, or as an int-typed NULL. This method does not
            // restrict it to any range of values.
            var tipoAnonParameter = tipoAnon.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TipoAnon", tipoAnon) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TipoAnon", typeof(int));

            // The returned int is the rows-affected count reported by the command, not a count of
            // individuals read.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_anonymizeIndividuos", iND_IDParameter, userIdParameter, tipoAnonParameter);
        }

        /// <summary>
        /// Runs spo_CHK_selectIndividuosHorario with an id, a start date, a start time given as a
        /// string and the UseBlank flag. The date and the time travel as separate parameters, and
        /// nothing here combines them.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_CHK_selectIndividuosHorario_Result> spo_CHK_selectIndividuosHorario(Nullable<System.Guid> hOM_ID, Nullable<System.DateTime> dATA_INICIO, string hORA_INICIO, Nullable<bool> useBlank)
        {
            var hOM_IDParameter = hOM_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("HOM_ID", hOM_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("HOM_ID", typeof(System.Guid));

            var dATA_INICIOParameter = dATA_INICIO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA_INICIO", dATA_INICIO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA_INICIO", typeof(System.DateTime));

            // HORA_INICIO is passed as a string exactly as supplied. Its format is not checked
            // here, and an empty string is sent rather than a NULL.
            var hORA_INICIOParameter = hORA_INICIO != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("HORA_INICIO", hORA_INICIO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("HORA_INICIO", typeof(string));

            var useBlankParameter = useBlank.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("UseBlank", useBlank) :
                new System.Data.Entity.Core.Objects.ObjectParameter("UseBlank", typeof(bool));

            // Rows come back as spo_CHK_selectIndividuosHorario_Result, in the order the procedure
            // returns them.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_CHK_selectIndividuosHorario_Result>("spo_CHK_selectIndividuosHorario", hOM_IDParameter, dATA_INICIOParameter, hORA_INICIOParameter, useBlankParameter);
        }

        /// <summary>
        /// Runs spo_selectAulas with a centre id string, a date, a project id and an HOM_ID. Each
        /// may be null, and each null is sent as a NULL typed to match its parameter.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_selectAulas_Result> spo_selectAulas(string cEN_ID, Nullable<System.DateTime> dATA, Nullable<System.Guid> pRO_ID, Nullable<System.Guid> hOM_ID)
        {
            var cEN_IDParameter = cEN_ID != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", cEN_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CEN_ID", typeof(string));

            var dATAParameter = dATA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", dATA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("DATA", typeof(System.DateTime));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", pRO_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_ID", typeof(System.Guid));

            var hOM_IDParameter = hOM_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("HOM_ID", hOM_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("HOM_ID", typeof(System.Guid));

            // The four parameters follow argument order, and the result is an ObjectResult of
            // spo_selectAulas_Result that can be enumerated once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectAulas_Result>("spo_selectAulas", cEN_IDParameter, dATAParameter, pRO_IDParameter, hOM_IDParameter);
        }
    }
}
