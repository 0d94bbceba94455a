/*
 * Calls database stored procedures through Entity Framework's ObjectContext by mapping each
 * method's arguments to named ObjectParameter values and passing them to ExecuteFunction under the
 * procedure's name. Every wrapper follows the same path: each nullable input becomes a parameter
 * holding its value, or a typed parameter with no value that reaches the procedure as a database
 * NULL. ObjectParameter arguments go through unchanged, so callers create them and read their
 * Value afterwards as output parameters. Methods returning ObjectResult yield rows mapped to the
 * named result types, while int-returning methods give the count ExecuteFunction reports. The
 * methods share no state beyond the context's connection and can be called in any order.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;

namespace ESPORT.DataModel
{
    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Sends 24 input parameters followed by the caller-owned pODE and hOM_ID output
        /// parameters, and returns the procedure's rows as spo_MAR_insertMarcacaoServicos_Result
        /// objects. An ObjectResult streams from an open reader and can be enumerated only once, so
        /// copy it (for example with ToList) if it is needed twice. Entity Framework fills output
        /// parameters only after the result set has been fully read or disposed, so reading
        /// pODE.Value or hOM_ID.Value before then gives no procedure value.
        /// </summary>
        public virtual ObjectResult<spo_MAR_insertMarcacaoServicos_Result> spo_MAR_insertMarcacaoServicos(Guid? iDUSER, Guid? iND_ID, Guid? iNS_ID, string cEN_ID, Guid? pRO_ID, Guid? rEC_ID, DateTime? dATA, string dAHORA, string aHORA, Guid? tAX_ID, bool? tAX_PACOTE, string uNIDMED, decimal? pUNIT, Guid? cPR_ID, int? tHORID, int? lOTACAO, int? sESSAO, bool? mARCADA, string iNS_OBS, string hOD_OBS, decimal? uL_VALOR, bool? tEST_ENCERRAMENTO, bool? iNS_PACOTE, bool? sELECT, ObjectParameter pODE, ObjectParameter hOM_ID)
        {
            // With a value, the parameter carries it and takes its type from it; for null, the
            // typeof(Guid) constructor gives a Guid-typed parameter with no value, sent as DBNull.
            // For example, iDUSER = null becomes IDUSER = NULL in the call rather than an empty
            // Guid.
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(Guid));
    
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(Guid));
    
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(Guid));
    
            // Reference-type arguments use a null check instead of HasValue, so an empty string is
            // passed as a real value and only null becomes a database NULL.
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));
    
            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(Guid));
    
            var rEC_IDParameter = rEC_ID.HasValue ?
                new ObjectParameter("REC_ID", rEC_ID) :
                new ObjectParameter("REC_ID", typeof(Guid));
    
            // Both date and time travel in this DateTime parameter, while the two string
            // parameters that follow are passed as given, with no parsing or format check here.
            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(DateTime));
    
            var dAHORAParameter = dAHORA != null ?
                new ObjectParameter("DAHORA", dAHORA) :
                new ObjectParameter("DAHORA", typeof(string));
    
            var aHORAParameter = aHORA != null ?
                new ObjectParameter("AHORA", aHORA) :
                new ObjectParameter("AHORA", typeof(string));
    
            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(Guid));
    
            var tAX_PACOTEParameter = tAX_PACOTE.HasValue ?
                new ObjectParameter("TAX_PACOTE", tAX_PACOTE) :
                new ObjectParameter("TAX_PACOTE", typeof(bool));
    
            var uNIDMEDParameter = uNIDMED != null ?
                new ObjectParameter("UNIDMED", uNIDMED) :
                new ObjectParameter("UNIDMED", typeof(string));
    
            // Decimal values are handed over as they are, and any rounding or scale limit is
            // decided by the procedure's declared parameter type.
            var pUNITParameter = pUNIT.HasValue ?
                new ObjectParameter("PUNIT", pUNIT) :
                new ObjectParameter("PUNIT", typeof(decimal));
    
            var cPR_IDParameter = cPR_ID.HasValue ?
                new ObjectParameter("CPR_ID", cPR_ID) :
                new ObjectParameter("CPR_ID", typeof(Guid));
    
            var tHORIDParameter = tHORID.HasValue ?
                new ObjectParameter("THORID", tHORID) :
                new ObjectParameter("THORID", typeof(int));
    
            var lOTACAOParameter = lOTACAO.HasValue ?
                new ObjectParameter("LOTACAO", lOTACAO) :
                new ObjectParameter("LOTACAO", typeof(int));
    
            var sESSAOParameter = sESSAO.HasValue ?
                new ObjectParameter("SESSAO", sESSAO) :
                new ObjectParameter("SESSAO", typeof(int));
    
            // Each bool? flag follows the same three-way rule: true, false, or NULL when the
            // caller passes null, so the procedure can tell an omitted flag from false.
            var mARCADAParameter = mARCADA.HasValue ?
                new ObjectParameter("MARCADA", mARCADA) :
                new ObjectParameter("MARCADA", typeof(bool));

            var iNS_OBSParameter = iNS_OBS != null ?
                new ObjectParameter("INS_OBS", iNS_OBS) :
                new ObjectParameter("INS_OBS", typeof(string));
    
            var hOD_OBSParameter = hOD_OBS != null ?
                new ObjectParameter("HOD_OBS", hOD_OBS) :
                new ObjectParameter("HOD_OBS", typeof(string));
    
            var uL_VALORParameter = uL_VALOR.HasValue ?
                new ObjectParameter("UL_VALOR", uL_VALOR) :
                new ObjectParameter("UL_VALOR", typeof(decimal));
    
            var tEST_ENCERRAMENTOParameter = tEST_ENCERRAMENTO.HasValue ?
                new ObjectParameter("TEST_ENCERRAMENTO", tEST_ENCERRAMENTO) :
                new ObjectParameter("TEST_ENCERRAMENTO", typeof(bool));

            var iNS_PACOTEParameter = iNS_PACOTE.HasValue ?
                new ObjectParameter("INS_PACOTE", iNS_PACOTE) :
                new ObjectParameter("INS_PACOTE", typeof(bool));
    
            var sELECTParameter = sELECT.HasValue ?
                new ObjectParameter("SELECT", sELECT) :
                new ObjectParameter("SELECT", typeof(bool));

            // The parameter names must match the function import's parameter names in the model.
            // Adding, renaming or removing an argument means changing both the ObjectParameter and
            // this call, and the two output parameters stay last and are never wrapped.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_MAR_insertMarcacaoServicos_Result>("spo_MAR_insertMarcacaoServicos", iDUSERParameter, iND_IDParameter, iNS_IDParameter, cEN_IDParameter, pRO_IDParameter, rEC_IDParameter, dATAParameter, dAHORAParameter, aHORAParameter, tAX_IDParameter, tAX_PACOTEParameter, uNIDMEDParameter, pUNITParameter, cPR_IDParameter, tHORIDParameter, lOTACAOParameter, sESSAOParameter, mARCADAParameter, iNS_OBSParameter, hOD_OBSParameter, uL_VALORParameter, tEST_ENCERRAMENTOParameter, iNS_PACOTEParameter, sELECTParameter, pODE, hOM_ID);
        }
    
        /// <summary>
        /// Passes 22 inputs plus four caller-owned output parameters (pODE, hOM_ID, hOM_IDMARCACAO,
        /// rETURN) and returns an int instead of rows. Because there is no result set to stream,
        /// the output parameters can be read as soon as the call returns. The parameter list
        /// differs from spo_MAR_insertMarcacaoServicos, taking eNT_ID and pROF_ID but no package or
        /// marking flags, so arguments cannot be forwarded from one call to the other by position.
        /// </summary>
        public virtual int spo_MAR_insertMarcacaoRecinto(Guid? iDUSER, Guid? iND_ID, Guid? eNT_ID, Guid? iNS_ID, string cEN_ID, Guid? pROF_ID, Guid? rEC_ID, DateTime? dATA, string dAHORA, string aHORA, Guid? tAX_ID, string uNIDMED, decimal? pUNIT, Guid? cPR_ID, int? tHORID, int? lOTACAO, int? sESSAO, string iNS_OBS, string hOD_OBS, decimal? uL_VALOR, Guid? pRO_ID, bool? tEST_ENCERRAMENTO, ObjectParameter pODE, ObjectParameter hOM_ID, ObjectParameter hOM_IDMARCACAO, ObjectParameter rETURN)
        {
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(Guid));
    
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(Guid));
    
            var eNT_IDParameter = eNT_ID.HasValue ?
                new ObjectParameter("ENT_ID", eNT_ID) :
                new ObjectParameter("ENT_ID", typeof(Guid));
    
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(Guid));
    
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));
    
            // This procedure receives both PROF_ID and PRO_ID as separate parameters, and they are
            // not interchangeable; PRO_ID is built further down, after UL_VALOR, following the
            // method's argument order.
            var pROF_IDParameter = pROF_ID.HasValue ?
                new ObjectParameter("PROF_ID", pROF_ID) :
                new ObjectParameter("PROF_ID", typeof(Guid));
    
            var rEC_IDParameter = rEC_ID.HasValue ?
                new ObjectParameter("REC_ID", rEC_ID) :
                new ObjectParameter("REC_ID", typeof(Guid));
    
            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(DateTime));
    
            var dAHORAParameter = dAHORA != null ?
                new ObjectParameter("DAHORA", dAHORA) :
                new ObjectParameter("DAHORA", typeof(string));
    
            var aHORAParameter = aHORA != null ?
                new ObjectParameter("AHORA", aHORA) :
                new ObjectParameter("AHORA", typeof(string));
    
            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(Guid));
    
            var uNIDMEDParameter = uNIDMED != null ?
                new ObjectParameter("UNIDMED", uNIDMED) :
                new ObjectParameter("UNIDMED", typeof(string));
    
            var pUNITParameter = pUNIT.HasValue ?
                new ObjectParameter("PUNIT", pUNIT) :
                new ObjectParameter("PUNIT", typeof(decimal));
    
            var cPR_IDParameter = cPR_ID.HasValue ?
                new ObjectParameter("CPR_ID", cPR_ID) :
                new ObjectParameter("CPR_ID", typeof(Guid));
    
            var tHORIDParameter = tHORID.HasValue ?
                new ObjectParameter("THORID", tHORID) :
                new ObjectParameter("THORID", typeof(int));
    
            var lOTACAOParameter = lOTACAO.HasValue ?
                new ObjectParameter("LOTACAO", lOTACAO) :
                new ObjectParameter("LOTACAO", typeof(int));
    
            var sESSAOParameter = sESSAO.HasValue ?
                new ObjectParameter("SESSAO", sESSAO) :
                new ObjectParameter("SESSAO", typeof(int));
    
            var iNS_OBSParameter = iNS_OBS != null ?
                new ObjectParameter("INS_OBS", iNS_OBS) :
                new ObjectParameter("INS_OBS", typeof(string));
    
            var hOD_OBSParameter = hOD_OBS != null ?
                new ObjectParameter("HOD_OBS", hOD_OBS) :
                new ObjectParameter("HOD_OBS", typeof(string));
    
            var uL_VALORParameter = uL_VALOR.HasValue ?
                new ObjectParameter("UL_VALOR", uL_VALOR) :
                new ObjectParameter("UL_VALOR", typeof(decimal));
    
            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(Guid));
    
            // TEST_ENCERRAMENTO is a bool? like the other flags, so null is sent as NULL and is
            // not treated as false.
            var tEST_ENCERRAMENTOParameter = tEST_ENCERRAMENTO.HasValue ?
                new ObjectParameter("TEST_ENCERRAMENTO", tEST_ENCERRAMENTO) :
                new ObjectParameter("TEST_ENCERRAMENTO", typeof(bool));
    
            // The non-generic ExecuteFunction runs the command without materializing entities and
            // returns the affected-row count it receives, so the caller gets no rows, only that
            // count and the four output values.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_MAR_insertMarcacaoRecinto", iDUSERParameter, iND_IDParameter, eNT_IDParameter, iNS_IDParameter, cEN_IDParameter, pROF_IDParameter, rEC_IDParameter, dATAParameter, dAHORAParameter, aHORAParameter, tAX_IDParameter, uNIDMEDParameter, pUNITParameter, cPR_IDParameter, tHORIDParameter, lOTACAOParameter, sESSAOParameter, iNS_OBSParameter, hOD_OBSParameter, uL_VALORParameter, pRO_IDParameter, tEST_ENCERRAMENTOParameter, pODE, hOM_ID, hOM_IDMARCACAO, rETURN);
        }
    
        /// <summary>
        /// Updates a single record identified by INH_ID, sending the acting user and a new end
        /// date. Any argument left null is sent as NULL, and the procedure decides how to handle
        /// it.
        /// </summary>
        public virtual int spo_updateIndividuoInscricaoHorario(Guid? idUser, Guid? iNH_ID, DateTime? iNH_TERMINO)
        {
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(Guid));
    
            var iNH_IDParameter = iNH_ID.HasValue ?
                new ObjectParameter("INH_ID", iNH_ID) :
                new ObjectParameter("INH_ID", typeof(Guid));
    
            var iNH_TERMINOParameter = iNH_TERMINO.HasValue ?
                new ObjectParameter("INH_TERMINO", iNH_TERMINO) :
                new ObjectParameter("INH_TERMINO", typeof(DateTime));
    
            // The int returned is the affected-row count reported for the command, not a value
            // chosen by the procedure.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_updateIndividuoInscricaoHorario", idUserParameter, iNH_IDParameter, iNH_TERMINOParameter);
        }
    
        /// <summary>
        /// Sends the user, the INS_ID key, a start date and a reset date. As in the other wrappers,
        /// nothing here checks that DATA_RESET comes after INS_INICIO, so any date rules are left
        /// to the procedure.
        /// </summary>
        public virtual int spo_updateIndividuoInscricaoHorariosReset(Guid? idUser, Guid? iNS_ID, DateTime? iNS_INICIO, DateTime? dATA_RESET)
        {
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(Guid));
    
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(Guid));
    
            var iNS_INICIOParameter = iNS_INICIO.HasValue ?
                new ObjectParameter("INS_INICIO", iNS_INICIO) :
                new ObjectParameter("INS_INICIO", typeof(DateTime));
    
            var dATA_RESETParameter = dATA_RESET.HasValue ?
                new ObjectParameter("DATA_RESET", dATA_RESET) :
                new ObjectParameter("DATA_RESET", typeof(DateTime));
    
            // The return value is the command's affected-row count. The four inputs are sent in
            // this order by name, and there are no output parameters to read.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_updateIndividuoInscricaoHorariosReset", idUserParameter, iNS_IDParameter, iNS_INICIOParameter, dATA_RESETParameter);
        }
    
        /// <summary>
        /// A read-only query that returns rows of spo_selectIndividuoExtractoSuspensoes_Result for
        /// one IND_ID between INICIO and TERMINO. A null bound is sent as NULL, and the procedure
        /// decides what an open bound means.
        /// </summary>
        public virtual ObjectResult<spo_selectIndividuoExtractoSuspensoes_Result> spo_selectIndividuoExtractoSuspensoes(Guid? iND_ID, DateTime? iNICIO, DateTime? tERMINO)
        {
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(Guid));
    
            var iNICIOParameter = iNICIO.HasValue ?
                new ObjectParameter("INICIO", iNICIO) :
                new ObjectParameter("INICIO", typeof(DateTime));
    
            var tERMINOParameter = tERMINO.HasValue ?
                new ObjectParameter("TERMINO", tERMINO) :
                new ObjectParameter("TERMINO", typeof(DateTime));
    
            // The ObjectResult is lazy and single-use, so enumerate it while this context is alive
            // and not disposed.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectIndividuoExtractoSuspensoes_Result>("spo_selectIndividuoExtractoSuspensoes", iND_IDParameter, iNICIOParameter, tERMINOParameter);
        }
    
        /// <summary>
        /// Filters by IND_ID, a DATAINI–DATAFIM range, and two strings. INS_IDS travels as one
        /// string parameter, so any list inside it must already be in the format the procedure
        /// parses, because this method does not split or validate it.
        /// </summary>
        public virtual ObjectResult<spo_selectIndividuoInscricoesSuspensao_Result> spo_selectIndividuoInscricoesSuspensao(Guid? iND_ID, DateTime? dATAINI, DateTime? dATAFIM, string iNS_IDS, string tSUS_TIPO)
        {
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(Guid));
    
            var dATAINIParameter = dATAINI.HasValue ?
                new ObjectParameter("DATAINI", dATAINI) :
                new ObjectParameter("DATAINI", typeof(DateTime));
    
            var dATAFIMParameter = dATAFIM.HasValue ?
                new ObjectParameter("DATAFIM", dATAFIM) :
                new ObjectParameter("DATAFIM", typeof(DateTime));
    
            // Null gives NULL, while an empty string is passed as an empty value, and the
            // procedure may treat the two differently.
            var iNS_IDSParameter = iNS_IDS != null ?
                new ObjectParameter("INS_IDS", iNS_IDS) :
                new ObjectParameter("INS_IDS", typeof(string));
    
            var tSUS_TIPOParameter = tSUS_TIPO != null ?
                new ObjectParameter("TSUS_TIPO", tSUS_TIPO) :
                new ObjectParameter("TSUS_TIPO", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectIndividuoInscricoesSuspensao_Result>("spo_selectIndividuoInscricoesSuspensao", iND_IDParameter, dATAINIParameter, dATAFIMParameter, iNS_IDSParameter, tSUS_TIPOParameter);
        }
    
        /// <summary>
        /// Nullable&lt;int&gt; and int? are the same type, so these arguments follow the same
        /// HasValue rule as the others. The method sends 18 inputs and the dISPONIVEIS output
        /// parameter, and returns rows of spo_insertIndividuoSuspensao_Result. dISPONIVEIS is
        /// filled only once those rows have been completely read or the result disposed.
        /// </summary>
        public virtual ObjectResult<spo_insertIndividuoSuspensao_Result> spo_insertIndividuoSuspensao(Guid? idUser, Guid? iND_ID, DateTime? dataIni, DateTime? dataFim, string idInscricoes, string sUS_OBS, Nullable<int> tSUS_ID, string tSUS_TIPO, string tSUS_INDICACAO, string tSUS_TODAS, string tSUS_FCONTAGEM, Nullable<int> tSUS_NACEITES, Nullable<decimal> tSUS_PERCABATER, Nullable<decimal> tSUS_VALORMINIMO, Nullable<short> tSUS_NPERIODOS, Nullable<bool> tSUS_VALORTOTAL, Nullable<bool> pROCESSOAUTOMATICO, Nullable<bool> pORANOMES, ObjectParameter dISPONIVEIS)
        {
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(Guid));
    
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(Guid));
    
            var dataIniParameter = dataIni.HasValue ?
                new ObjectParameter("DataIni", dataIni) :
                new ObjectParameter("DataIni", typeof(DateTime));
    
            var dataFimParameter = dataFim.HasValue ?
                new ObjectParameter("DataFim", dataFim) :
                new ObjectParameter("DataFim", typeof(DateTime));
    
            // Like INS_IDS in the select above, idInscricoes is a single string that the procedure
            // parses, and this method does not check its contents.
            var idInscricoesParameter = idInscricoes != null ?
                new ObjectParameter("IdInscricoes", idInscricoes) :
                new ObjectParameter("IdInscricoes", typeof(string));
    
            var sUS_OBSParameter = sUS_OBS != null ?
                new ObjectParameter("SUS_OBS", sUS_OBS) :
                new ObjectParameter("SUS_OBS", typeof(string));
    
            // The typeof argument in each null branch has to match the declared CLR type. Here int
            // is used for TSUS_ID and TSUS_NACEITES, and short for TSUS_NPERIODOS below, so that a
            // NULL parameter is typed the same as a value would be.
            var tSUS_IDParameter = tSUS_ID.HasValue ?
                new ObjectParameter("TSUS_ID", tSUS_ID) :
                new ObjectParameter("TSUS_ID", typeof(int));
    
            var tSUS_TIPOParameter = tSUS_TIPO != null ?
                new ObjectParameter("TSUS_TIPO", tSUS_TIPO) :
                new ObjectParameter("TSUS_TIPO", typeof(string));
    
            var tSUS_INDICACAOParameter = tSUS_INDICACAO != null ?
                new ObjectParameter("TSUS_INDICACAO", tSUS_INDICACAO) :
                new ObjectParameter("TSUS_INDICACAO", typeof(string));
    
            var tSUS_TODASParameter = tSUS_TODAS != null ?
                new ObjectParameter("TSUS_TODAS", tSUS_TODAS) :
                new ObjectParameter("TSUS_TODAS", typeof(string));
    
            var tSUS_FCONTAGEMParameter = tSUS_FCONTAGEM != null ?
                new ObjectParameter("TSUS_FCONTAGEM", tSUS_FCONTAGEM) :
                new ObjectParameter("TSUS_FCONTAGEM", typeof(string));
    
            var tSUS_NACEITESParameter = tSUS_NACEITES.HasValue ?
                new ObjectParameter("TSUS_NACEITES", tSUS_NACEITES) :
                new ObjectParameter("TSUS_NACEITES", typeof(int));
    
            // Percentage and minimum value arrive as decimals exactly as the caller gives them,
            // with no range check here. For example, 0.5 and 50 both pass through unchanged, and
            // how they are read is up to the procedure.
            var tSUS_PERCABATERParameter = tSUS_PERCABATER.HasValue ?
                new ObjectParameter("TSUS_PERCABATER", tSUS_PERCABATER) :
                new ObjectParameter("TSUS_PERCABATER", typeof(decimal));
    
            var tSUS_VALORMINIMOParameter = tSUS_VALORMINIMO.HasValue ?
                new ObjectParameter("TSUS_VALORMINIMO", tSUS_VALORMINIMO) :
                new ObjectParameter("TSUS_VALORMINIMO", typeof(decimal));
    
            // A short is used because the function import declares this parameter as Int16.
            // Changing it to int in only one place would create a type mismatch with the model.
            var tSUS_NPERIODOSParameter = tSUS_NPERIODOS.HasValue ?
                new ObjectParameter("TSUS_NPERIODOS", tSUS_NPERIODOS) :
                new ObjectParameter("TSUS_NPERIODOS", typeof(short));
    
            var tSUS_VALORTOTALParameter = tSUS_VALORTOTAL.HasValue ?
                new ObjectParameter("TSUS_VALORTOTAL", tSUS_VALORTOTAL) :
                new ObjectParameter("TSUS_VALORTOTAL", typeof(bool));
    
            var pROCESSOAUTOMATICOParameter = pROCESSOAUTOMATICO.HasValue ?
                new ObjectParameter("PROCESSOAUTOMATICO", pROCESSOAUTOMATICO) :
                new ObjectParameter("PROCESSOAUTOMATICO", typeof(bool));
    
            // PROCESSOAUTOMATICO and PORANOMES are optional flags. Passing null sends NULL, which
            // differs from passing false.
            var pORANOMESParameter = pORANOMES.HasValue ?
                new ObjectParameter("PORANOMES", pORANOMES) :
                new ObjectParameter("PORANOMES", typeof(bool));
    
            // All 18 named inputs are sent, followed by dISPONIVEIS last. The caller must create
            // dISPONIVEIS with a name and type matching the function import before the call, and
            // then read its Value after consuming the returned rows.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertIndividuoSuspensao_Result>("spo_insertIndividuoSuspensao", idUserParameter, iND_IDParameter, dataIniParameter, dataFimParameter, idInscricoesParameter, sUS_OBSParameter, tSUS_IDParameter, tSUS_TIPOParameter, tSUS_INDICACAOParameter, tSUS_TODASParameter, tSUS_FCONTAGEMParameter, tSUS_NACEITESParameter, tSUS_PERCABATERParameter, tSUS_VALORMINIMOParameter, tSUS_NPERIODOSParameter, tSUS_VALORTOTALParameter, pROCESSOAUTOMATICOParameter, pORANOMESParameter, dISPONIVEIS);
        }
    }
}
