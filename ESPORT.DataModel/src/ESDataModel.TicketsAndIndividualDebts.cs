/*
 * Exposes database stored functions on the Entity Framework 6 context, each as a strongly typed
 * method. Every method turns each argument into a named ObjectParameter, then runs the function
 * through the underlying ObjectContext. A null argument becomes a typed parameter with no value,
 * which is sent as a database NULL. The methods share no state beyond the context itself, and need
 * no particular call order. Query methods return rows mapped to result types, command methods
 * return an int, and one method also passes through a caller-supplied output parameter.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    
    public partial class ESDataModel : DbContext
    {

        /// <summary>
        /// Runs the "spo_selectCentrosProjectosHorarios" function with seven inputs and maps each
        /// returned row to spo_selectCentrosProjectosHorarios_Result. Being virtual, it can be
        /// overridden in a derived context. The returned ObjectResult is read as the caller
        /// enumerates it, and it can be enumerated only once.
        /// </summary>
        public virtual ObjectResult<spo_selectCentrosProjectosHorarios_Result> spo_selectCentrosProjectosHorarios(string cEN_ID, Nullable<System.Guid> pRO_ID, Nullable<System.DateTime> dATA_INICIO, Nullable<bool> uMDIA, Nullable<bool> sELFSERVICE, Nullable<System.Guid> iND_ID, Nullable<int> iDADE)
        {
            // Strings are tested with != null rather than HasValue. A null string becomes a
            // string-typed parameter with no value, while an empty string is not null and is sent
            // as it stands.
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));

            // When the Guid is missing, the type is passed explicitly because a null value carries
            // no type on its own. For example, pRO_ID = null gives a PRO_ID parameter typed Guid
            // whose value is NULL in the call.
            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(System.Guid));

            var dATA_INICIOParameter = dATA_INICIO.HasValue ?
                new ObjectParameter("DATA_INICIO", dATA_INICIO) :
                new ObjectParameter("DATA_INICIO", typeof(System.DateTime));

            var uMDIAParameter = uMDIA.HasValue ?
                new ObjectParameter("UMDIA", uMDIA) :
                new ObjectParameter("UMDIA", typeof(bool));

            var sELFSERVICEParameter = sELFSERVICE.HasValue ?
                new ObjectParameter("SELFSERVICE", sELFSERVICE) :
                new ObjectParameter("SELFSERVICE", typeof(bool));

            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));

            var iDADEParameter = iDADE.HasValue ?
                new ObjectParameter("IDADE", iDADE) :
                new ObjectParameter("IDADE", typeof(int));

            // DbContext implements IObjectContextAdapter explicitly, so the cast is needed to
            // reach ObjectContext. The name strings given to the parameters above must match the
            // function import's declared parameter names, or the call fails when it runs.
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectCentrosProjectosHorarios_Result>("spo_selectCentrosProjectosHorarios", cEN_IDParameter, pRO_IDParameter, dATA_INICIOParameter, uMDIAParameter, sELFSERVICEParameter, iND_IDParameter, iDADEParameter);
        }

        /// <summary>
        /// Runs "spo_selectBilLotacao" with three optional inputs and returns one nullable decimal
        /// per row the function yields, rather than a mapped entity.
        /// </summary>
        public virtual ObjectResult<Nullable<decimal>> spo_selectBilLotacao(Nullable<System.Guid> bID_ID, Nullable<System.Guid> tAX_ID, Nullable<System.DateTime> dATA)
        {
            var bID_IDParameter = bID_ID.HasValue ?
                new ObjectParameter("BID_ID", bID_ID) :
                new ObjectParameter("BID_ID", typeof(System.Guid));

            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(System.Guid));

            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(System.DateTime));

            // The element type is decimal?, so a NULL value in a returned row arrives as null
            // instead of causing a materialization error. The caller gets a sequence and must pick
            // the row it needs, for example the first one.
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<decimal>>("spo_selectBilLotacao", bID_IDParameter, tAX_IDParameter, dATAParameter);
        }

        /// <summary>
        /// Wraps "spo_insertBilIdentificadores", which takes eleven inputs and returns no mapped
        /// rows. The int result is the affected-row count reported by the provider, not an
        /// identifier of anything the function creates.
        /// </summary>
        public virtual int spo_insertBilIdentificadores(Nullable<System.Guid> iDUSER, string bID_IDENTIFICADOR, Nullable<System.Guid> bID_INSID, Nullable<System.Guid> bID_BEVID, Nullable<System.Guid> bID_THOID, Nullable<decimal> bID_QTACUMULADA, Nullable<bool> qRCODE, Nullable<System.DateTime> bID_DATAEVENTO, Nullable<int> bID_TDEID, Nullable<int> bID_ESTADO, string bID_NRESERVA)
        {
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));

            // Like BID_NRESERVA further down, a null BID_IDENTIFICADOR is sent as a string-typed
            // NULL, so the function itself decides whether a missing value is acceptable.
            var bID_IDENTIFICADORParameter = bID_IDENTIFICADOR != null ?
                new ObjectParameter("BID_IDENTIFICADOR", bID_IDENTIFICADOR) :
                new ObjectParameter("BID_IDENTIFICADOR", typeof(string));

            var bID_INSIDParameter = bID_INSID.HasValue ?
                new ObjectParameter("BID_INSID", bID_INSID) :
                new ObjectParameter("BID_INSID", typeof(System.Guid));

            var bID_BEVIDParameter = bID_BEVID.HasValue ?
                new ObjectParameter("BID_BEVID", bID_BEVID) :
                new ObjectParameter("BID_BEVID", typeof(System.Guid));

            var bID_THOIDParameter = bID_THOID.HasValue ?
                new ObjectParameter("BID_THOID", bID_THOID) :
                new ObjectParameter("BID_THOID", typeof(System.Guid));

            // The quantity goes through as a decimal. Any precision or scale limit is applied by
            // the function's declared parameter type, not by this method.
            var bID_QTACUMULADAParameter = bID_QTACUMULADA.HasValue ?
                new ObjectParameter("BID_QTACUMULADA", bID_QTACUMULADA) :
                new ObjectParameter("BID_QTACUMULADA", typeof(decimal));

            var qRCODEParameter = qRCODE.HasValue ?
                new ObjectParameter("QRCODE", qRCODE) :
                new ObjectParameter("QRCODE", typeof(bool));

            var bID_DATAEVENTOParameter = bID_DATAEVENTO.HasValue ?
                new ObjectParameter("BID_DATAEVENTO", bID_DATAEVENTO) :
                new ObjectParameter("BID_DATAEVENTO", typeof(System.DateTime));

            var bID_TDEIDParameter = bID_TDEID.HasValue ?
                new ObjectParameter("BID_TDEID", bID_TDEID) :
                new ObjectParameter("BID_TDEID", typeof(int));

            var bID_ESTADOParameter = bID_ESTADO.HasValue ?
                new ObjectParameter("BID_ESTADO", bID_ESTADO) :
                new ObjectParameter("BID_ESTADO", typeof(int));

            var bID_NRESERVAParameter = bID_NRESERVA != null ?
                new ObjectParameter("BID_NRESERVA", bID_NRESERVA) :
                new ObjectParameter("BID_NRESERVA", typeof(string));

            // The non-generic ExecuteFunction overload is used because this function produces no
            // result rows, only a row count.
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_insertBilIdentificadores", iDUSERParameter, bID_IDENTIFICADORParameter, bID_INSIDParameter, bID_BEVIDParameter, bID_THOIDParameter, bID_QTACUMULADAParameter, qRCODEParameter, bID_DATAEVENTOParameter, bID_TDEIDParameter, bID_ESTADOParameter, bID_NRESERVAParameter);
        }

        /// <summary>
        /// Runs "spo_selectDividasIndividuo" with eleven optional inputs plus valorTotalEmDivida,
        /// which the caller builds and passes unchanged. The caller must create that parameter with
        /// the name and type the import declares, and must then read its Value. In Entity
        /// Framework, output values are normally filled in only after the returned rows have been
        /// fully enumerated.
        /// </summary>
        public virtual ObjectResult<spo_selectDividasIndividuo_Result> spo_selectDividasIndividuo(Nullable<bool> responsabilidades, Nullable<System.Guid> indID, Nullable<System.DateTime> dataApuramento, Nullable<System.DateTime> dataDividas, string cprCenID, Nullable<System.Guid> proID, Nullable<System.Guid> insID, Nullable<bool> considerarDocs, Nullable<bool> ignoraSelect, Nullable<System.DateTime> dataSimulacao, Nullable<bool> finalConsumerPortalDebts, ObjectParameter valorTotalEmDivida)
        {
            var responsabilidadesParameter = responsabilidades.HasValue ?
                new ObjectParameter("Responsabilidades", responsabilidades) :
                new ObjectParameter("Responsabilidades", typeof(bool));

            var indIDParameter = indID.HasValue ?
                new ObjectParameter("IndID", indID) :
                new ObjectParameter("IndID", typeof(System.Guid));

            var dataApuramentoParameter = dataApuramento.HasValue ?
                new ObjectParameter("DataApuramento", dataApuramento) :
                new ObjectParameter("DataApuramento", typeof(System.DateTime));

            var dataDividasParameter = dataDividas.HasValue ?
                new ObjectParameter("DataDividas", dataDividas) :
                new ObjectParameter("DataDividas", typeof(System.DateTime));

            var cprCenIDParameter = cprCenID != null ?
                new ObjectParameter("CprCenID", cprCenID) :
                new ObjectParameter("CprCenID", typeof(string));

            var proIDParameter = proID.HasValue ?
                new ObjectParameter("ProID", proID) :
                new ObjectParameter("ProID", typeof(System.Guid));

            var insIDParameter = insID.HasValue ?
                new ObjectParameter("InsID", insID) :
                new ObjectParameter("InsID", typeof(System.Guid));

            var considerarDocsParameter = considerarDocs.HasValue ?
                new ObjectParameter("ConsiderarDocs", considerarDocs) :
                new ObjectParameter("ConsiderarDocs", typeof(bool));

            // Unlike its neighbours, the name "ignoraSelect" is lower-case at the start. Parameter
            // names are sent exactly as written, so the string must keep matching the import's
            // declaration.
            var ignoraSelectParameter = ignoraSelect.HasValue ?
                new ObjectParameter("ignoraSelect", ignoraSelect) :
                new ObjectParameter("ignoraSelect", typeof(bool));

            var dataSimulacaoParameter = dataSimulacao.HasValue ?
                new ObjectParameter("DataSimulacao", dataSimulacao) :
                new ObjectParameter("DataSimulacao", typeof(System.DateTime));

            // Each nullable flag follows the same rule: false is sent as false, and only a missing
            // value becomes NULL. This lets the function tell an explicit false apart from an
            // absent one.
            var finalConsumerPortalDebtsParameter = finalConsumerPortalDebts.HasValue ?
                new ObjectParameter("FinalConsumerPortalDebts", finalConsumerPortalDebts) :
                new ObjectParameter("FinalConsumerPortalDebts", typeof(bool));

            // valorTotalEmDivida is passed last and as the same object, so whatever the function
            // writes into it stays visible to the caller through its own reference.
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectDividasIndividuo_Result>("spo_selectDividasIndividuo", responsabilidadesParameter, indIDParameter, dataApuramentoParameter, dataDividasParameter, cprCenIDParameter, proIDParameter, insIDParameter, considerarDocsParameter, ignoraSelectParameter, dataSimulacaoParameter, finalConsumerPortalDebtsParameter, valorTotalEmDivida);
        }

        /// <summary>
        /// Runs "spo_selectIndividuo" with one Guid and one string, mapping each row to
        /// spo_selectIndividuo_Result. The SELECTS text is forwarded untouched, and any
        /// interpretation of it happens inside the function.
        /// </summary>
        public virtual ObjectResult<spo_selectIndividuo_Result> spo_selectIndividuo(Nullable<System.Guid> iND_ID, string sELECTS)
        {
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));

            var sELECTSParameter = sELECTS != null ?
                new ObjectParameter("SELECTS", sELECTS) :
                new ObjectParameter("SELECTS", typeof(string));

            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectIndividuo_Result>("spo_selectIndividuo", iND_IDParameter, sELECTSParameter);
        }

        /// <summary>
        /// Wraps "spo_cancelareservaecriadiv" with seven optional inputs and returns the
        /// affected-row count, like spo_insertBilIdentificadores. If it changes several tables, the
        /// count reflects whatever the provider reports for the whole call.
        /// </summary>
        public virtual int spo_cancelareservaecriadiv(Nullable<System.Guid> iNS_ID, Nullable<decimal> qT, Nullable<decimal> pRECO, string dESCRICAO, Nullable<bool> iSDIVIDA, Nullable<bool> iSBOLETO, Nullable<System.DateTime> dATA)
        {
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));

            // QT and PRECO are separate decimals. Any product or total built from them is computed
            // by the function, not here, so both must be supplied in the units the function
            // expects.
            var qTParameter = qT.HasValue ?
                new ObjectParameter("QT", qT) :
                new ObjectParameter("QT", typeof(decimal));

            var pRECOParameter = pRECO.HasValue ?
                new ObjectParameter("PRECO", pRECO) :
                new ObjectParameter("PRECO", typeof(decimal));

            var dESCRICAOParameter = dESCRICAO != null ?
                new ObjectParameter("DESCRICAO", dESCRICAO) :
                new ObjectParameter("DESCRICAO", typeof(string));

            var iSDIVIDAParameter = iSDIVIDA.HasValue ?
                new ObjectParameter("ISDIVIDA", iSDIVIDA) :
                new ObjectParameter("ISDIVIDA", typeof(bool));

            var iSBOLETOParameter = iSBOLETO.HasValue ?
                new ObjectParameter("ISBOLETO", iSBOLETO) :
                new ObjectParameter("ISBOLETO", typeof(bool));

            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(System.DateTime));

            // No result rows are mapped, so the non-generic overload is used and only the int
            // count reaches the caller.
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_cancelareservaecriadiv", iNS_IDParameter, qTParameter, pRECOParameter, dESCRICAOParameter, iSDIVIDAParameter, iSBOLETOParameter, dATAParameter);
        }
    }
}
