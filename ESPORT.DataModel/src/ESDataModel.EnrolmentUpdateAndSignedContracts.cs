/*
 * Exposes seven database stored procedures as typed methods on the shared Entity Framework
 * context. Each method turns its arguments into named ObjectParameter objects and hands them to
 * ExecuteFunction on the ObjectContext behind this DbContext. An argument with no value becomes a
 * parameter that carries only a CLR type, so the procedure receives a database NULL of that type.
 * Four methods also take a caller-built ObjectParameter, which holds the procedure's output after
 * the call returns. Two methods return result rows as ObjectResult sequences; the other five
 * return the int from ExecuteFunction. The methods share no state beyond the context and can be
 * called in any order.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;

    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Runs spo_updateInscricao with ten input values and the caller's alterada parameter. The
        /// int returned is the row count that ExecuteFunction reports, not the output value. The
        /// output is read afterwards from alterada.Value, so the caller must build that parameter
        /// with the name and type the function import declares. Because the method is virtual, a
        /// derived context can override it.
        /// </summary>
        public virtual int spo_updateInscricao(Nullable<System.Guid> idUser, Nullable<System.Guid> iNS_ID, Nullable<System.DateTime> iNS_INICIO, Nullable<System.DateTime> iNS_TERMINO, Nullable<System.Guid> iNS_PTINDID, Nullable<int> cAF_ID, Nullable<decimal> iNS_PRECO, Nullable<int> iNS_DESCOD, Nullable<decimal> iNS_DESPERC, string iNS_OBS, ObjectParameter alterada)
        {
            // Each step follows one pattern. A present value is bound directly, and an absent one
            // still yields a parameter whose type fixes the NULL's data type. For example, idUser
            // = null gives a Guid-typed parameter with no value.
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(System.Guid));
    
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));
    
            var iNS_INICIOParameter = iNS_INICIO.HasValue ?
                new ObjectParameter("INS_INICIO", iNS_INICIO) :
                new ObjectParameter("INS_INICIO", typeof(System.DateTime));
    
            var iNS_TERMINOParameter = iNS_TERMINO.HasValue ?
                new ObjectParameter("INS_TERMINO", iNS_TERMINO) :
                new ObjectParameter("INS_TERMINO", typeof(System.DateTime));
    
            var iNS_PTINDIDParameter = iNS_PTINDID.HasValue ?
                new ObjectParameter("INS_PTINDID", iNS_PTINDID) :
                new ObjectParameter("INS_PTINDID", typeof(System.Guid));
    
            var cAF_IDParameter = cAF_ID.HasValue ?
                new ObjectParameter("CAF_ID", cAF_ID) :
                new ObjectParameter("CAF_ID", typeof(int));
    
            var iNS_PRECOParameter = iNS_PRECO.HasValue ?
                new ObjectParameter("INS_PRECO", iNS_PRECO) :
                new ObjectParameter("INS_PRECO", typeof(decimal));
    
            var iNS_DESCODParameter = iNS_DESCOD.HasValue ?
                new ObjectParameter("INS_DESCOD", iNS_DESCOD) :
                new ObjectParameter("INS_DESCOD", typeof(int));
    
            var iNS_DESPERCParameter = iNS_DESPERC.HasValue ?
                new ObjectParameter("INS_DESPERC", iNS_DESPERC) :
                new ObjectParameter("INS_DESPERC", typeof(decimal));
    
            // String arguments are tested against null only. An empty string "" is still passed as
            // a value, so the procedure sees an empty string rather than NULL.
            var iNS_OBSParameter = iNS_OBS != null ?
                new ObjectParameter("INS_OBS", iNS_OBS) :
                new ObjectParameter("INS_OBS", typeof(string));
    
            // The ObjectParameter names, not just their positions, must match the parameters of
            // the spo_updateInscricao function import in the model. Renaming one here without
            // changing the model makes the call fail when it runs.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_updateInscricao", idUserParameter, iNS_IDParameter, iNS_INICIOParameter, iNS_TERMINOParameter, iNS_PTINDIDParameter, cAF_IDParameter, iNS_PRECOParameter, iNS_DESCODParameter, iNS_DESPERCParameter, iNS_OBSParameter, alterada);
        }
    
        /// <summary>
        /// Runs spo_selectBilIdentificadoresDocumento and returns its rows mapped to
        /// spo_selectBilIdentificadoresDocumento_Result. The four CMA_ arguments are passed with
        /// the INS_IDS string.
        /// </summary>
        public virtual ObjectResult<spo_selectBilIdentificadoresDocumento_Result> spo_selectBilIdentificadoresDocumento(Nullable<int> cMA_EMPID, string cMA_CENTRO, string cMA_CODTD, Nullable<int> cMA_NUMERO, string iNS_IDS)
        {
            var cMA_EMPIDParameter = cMA_EMPID.HasValue ?
                new ObjectParameter("CMA_EMPID", cMA_EMPID) :
                new ObjectParameter("CMA_EMPID", typeof(int));
    
            var cMA_CENTROParameter = cMA_CENTRO != null ?
                new ObjectParameter("CMA_CENTRO", cMA_CENTRO) :
                new ObjectParameter("CMA_CENTRO", typeof(string));
    
            var cMA_CODTDParameter = cMA_CODTD != null ?
                new ObjectParameter("CMA_CODTD", cMA_CODTD) :
                new ObjectParameter("CMA_CODTD", typeof(string));
    
            var cMA_NUMEROParameter = cMA_NUMERO.HasValue ?
                new ObjectParameter("CMA_NUMERO", cMA_NUMERO) :
                new ObjectParameter("CMA_NUMERO", typeof(int));
    
            // INS_IDS goes through as a single string parameter. Any splitting of it into separate
            // identifiers has to happen inside the procedure.
            var iNS_IDSParameter = iNS_IDS != null ?
                new ObjectParameter("INS_IDS", iNS_IDS) :
                new ObjectParameter("INS_IDS", typeof(string));
    
            // The returned ObjectResult can be enumerated only once. A caller that needs the rows
            // twice should copy them into a list first.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectBilIdentificadoresDocumento_Result>("spo_selectBilIdentificadoresDocumento", cMA_EMPIDParameter, cMA_CENTROParameter, cMA_CODTDParameter, cMA_NUMEROParameter, iNS_IDSParameter);
        }
    
        /// <summary>
        /// Runs sposign_insertSignedContract, which stores a document's bytes with its type,
        /// identifier, owning INDID and USERID, plus seven nullable PARQ_ flags. No output
        /// parameter is involved, so the return value is the only feedback the caller gets.
        /// </summary>
        public virtual int sposign_insertSignedContract(Nullable<System.Guid> iNDID, string dOCTYPE, string dOCID, byte[] dOCFILE, Nullable<System.Guid> uSERID, Nullable<bool> pARQ_CARDIO, Nullable<bool> pARQ_PEITOCOM, Nullable<bool> pARQ_PEITOSEM, Nullable<bool> pARQ_EQUILIBRIO, Nullable<bool> pARQ_OSSOS, Nullable<bool> pARQ_PRESSAO, Nullable<bool> pARQ_OUTRA)
        {
            var iNDIDParameter = iNDID.HasValue ?
                new ObjectParameter("INDID", iNDID) :
                new ObjectParameter("INDID", typeof(System.Guid));
    
            var dOCTYPEParameter = dOCTYPE != null ?
                new ObjectParameter("DOCTYPE", dOCTYPE) :
                new ObjectParameter("DOCTYPE", typeof(string));
    
            var dOCIDParameter = dOCID != null ?
                new ObjectParameter("DOCID", dOCID) :
                new ObjectParameter("DOCID", typeof(string));
    
            // The byte array is bound as it stands when non-null. A null array becomes a
            // byte[]-typed NULL, while an empty array is still a value.
            var dOCFILEParameter = dOCFILE != null ?
                new ObjectParameter("DOCFILE", dOCFILE) :
                new ObjectParameter("DOCFILE", typeof(byte[]));
    
            var uSERIDParameter = uSERID.HasValue ?
                new ObjectParameter("USERID", uSERID) :
                new ObjectParameter("USERID", typeof(System.Guid));
    
            // Each PARQ_ flag has three states. True and false are sent as values, and null is
            // sent as a bool-typed NULL, so leaving a flag unset is not the same as sending false.
            var pARQ_CARDIOParameter = pARQ_CARDIO.HasValue ?
                new ObjectParameter("PARQ_CARDIO", pARQ_CARDIO) :
                new ObjectParameter("PARQ_CARDIO", typeof(bool));
    
            var pARQ_PEITOCOMParameter = pARQ_PEITOCOM.HasValue ?
                new ObjectParameter("PARQ_PEITOCOM", pARQ_PEITOCOM) :
                new ObjectParameter("PARQ_PEITOCOM", typeof(bool));
    
            var pARQ_PEITOSEMParameter = pARQ_PEITOSEM.HasValue ?
                new ObjectParameter("PARQ_PEITOSEM", pARQ_PEITOSEM) :
                new ObjectParameter("PARQ_PEITOSEM", typeof(bool));
    
            var pARQ_EQUILIBRIOParameter = pARQ_EQUILIBRIO.HasValue ?
                new ObjectParameter("PARQ_EQUILIBRIO", pARQ_EQUILIBRIO) :
                new ObjectParameter("PARQ_EQUILIBRIO", typeof(bool));
    
            var pARQ_OSSOSParameter = pARQ_OSSOS.HasValue ?
                new ObjectParameter("PARQ_OSSOS", pARQ_OSSOS) :
                new ObjectParameter("PARQ_OSSOS", typeof(bool));
    
            var pARQ_PRESSAOParameter = pARQ_PRESSAO.HasValue ?
                new ObjectParameter("PARQ_PRESSAO", pARQ_PRESSAO) :
                new ObjectParameter("PARQ_PRESSAO", typeof(bool));
    
            var pARQ_OUTRAParameter = pARQ_OUTRA.HasValue ?
                new ObjectParameter("PARQ_OUTRA", pARQ_OUTRA) :
                new ObjectParameter("PARQ_OUTRA", typeof(bool));
    
            // The twelve parameters are passed in the order the method signature declares.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sposign_insertSignedContract", iNDIDParameter, dOCTYPEParameter, dOCIDParameter, dOCFILEParameter, uSERIDParameter, pARQ_CARDIOParameter, pARQ_PEITOCOMParameter, pARQ_PEITOSEMParameter, pARQ_EQUILIBRIOParameter, pARQ_OSSOSParameter, pARQ_PRESSAOParameter, pARQ_OUTRAParameter);
        }
    
        /// <summary>
        /// Runs sposign_selectSignedContract to look up a document by DOCID and DOCTYPE. The
        /// document content is delivered through the caller's dOCFILE output parameter rather than
        /// as result rows. After the call, dOCFILE.Value holds whatever the procedure assigned.
        /// </summary>
        public virtual int sposign_selectSignedContract(string dOCID, string dOCTYPE, ObjectParameter dOCFILE)
        {
            var dOCIDParameter = dOCID != null ?
                new ObjectParameter("DOCID", dOCID) :
                new ObjectParameter("DOCID", typeof(string));
    
            var dOCTYPEParameter = dOCTYPE != null ?
                new ObjectParameter("DOCTYPE", dOCTYPE) :
                new ObjectParameter("DOCTYPE", typeof(string));
    
            // The int returned is the ExecuteFunction row count. Callers should read dOCFILE.Value
            // rather than this number to tell whether content came back.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sposign_selectSignedContract", dOCIDParameter, dOCTYPEParameter, dOCFILE);
        }
    
        /// <summary>
        /// Runs spo_assignIDCard for the IND_ID individual with the card key, barcode, validity
        /// dates, card type and CAR_CENID. The card number set by the procedure is returned in the
        /// caller's cAR_NUMERO output parameter.
        /// </summary>
        public virtual int spo_assignIDCard(Nullable<System.Guid> iDUTILIZADOR, Nullable<System.Guid> iND_ID, string cAR_OLDNUM, string cAR_CHAVE, string cAR_CODBARRAS, Nullable<System.DateTime> cAR_DTINICIO, Nullable<System.DateTime> cAR_DTTERMINO, string cAR_TIPO, string cAR_CENID, ObjectParameter cAR_NUMERO)
        {
            var iDUTILIZADORParameter = iDUTILIZADOR.HasValue ?
                new ObjectParameter("IDUTILIZADOR", iDUTILIZADOR) :
                new ObjectParameter("IDUTILIZADOR", typeof(System.Guid));
    
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));
    
            // CAR_OLDNUM, like the other card strings, becomes a string-typed NULL when null.
            var cAR_OLDNUMParameter = cAR_OLDNUM != null ?
                new ObjectParameter("CAR_OLDNUM", cAR_OLDNUM) :
                new ObjectParameter("CAR_OLDNUM", typeof(string));
    
            var cAR_CHAVEParameter = cAR_CHAVE != null ?
                new ObjectParameter("CAR_CHAVE", cAR_CHAVE) :
                new ObjectParameter("CAR_CHAVE", typeof(string));
    
            var cAR_CODBARRASParameter = cAR_CODBARRAS != null ?
                new ObjectParameter("CAR_CODBARRAS", cAR_CODBARRAS) :
                new ObjectParameter("CAR_CODBARRAS", typeof(string));
    
            var cAR_DTINICIOParameter = cAR_DTINICIO.HasValue ?
                new ObjectParameter("CAR_DTINICIO", cAR_DTINICIO) :
                new ObjectParameter("CAR_DTINICIO", typeof(System.DateTime));
    
            var cAR_DTTERMINOParameter = cAR_DTTERMINO.HasValue ?
                new ObjectParameter("CAR_DTTERMINO", cAR_DTTERMINO) :
                new ObjectParameter("CAR_DTTERMINO", typeof(System.DateTime));
    
            var cAR_TIPOParameter = cAR_TIPO != null ?
                new ObjectParameter("CAR_TIPO", cAR_TIPO) :
                new ObjectParameter("CAR_TIPO", typeof(string));
    
            var cAR_CENIDParameter = cAR_CENID != null ?
                new ObjectParameter("CAR_CENID", cAR_CENID) :
                new ObjectParameter("CAR_CENID", typeof(string));
    
            // cAR_NUMERO is passed through unchanged, so its name and type are whatever the caller
            // gave it when it was created.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_assignIDCard", iDUTILIZADORParameter, iND_IDParameter, cAR_OLDNUMParameter, cAR_CHAVEParameter, cAR_CODBARRASParameter, cAR_DTINICIOParameter, cAR_DTTERMINOParameter, cAR_TIPOParameter, cAR_CENIDParameter, cAR_NUMERO);
        }
    
        /// <summary>
        /// Runs spo_insertContacto with twenty input values and the caller's iDCONTACTO output
        /// parameter. That parameter receives the value the procedure assigns to it, read from
        /// iDCONTACTO.Value after the call. The int return is only the ExecuteFunction row count.
        /// </summary>
        public virtual int spo_insertContacto(Nullable<System.Guid> idUser, string tipoContacto, Nullable<System.Guid> idProspect, Nullable<System.DateTime> dataContacto, string formaContacto, Nullable<bool> origemUtente, Nullable<int> estadoNovo, Nullable<bool> pratDesp, Nullable<int> pratDespTempo, string pratDespForma, string disc, Nullable<int> dorId, Nullable<int> workflowId, string assunto, string notas, Nullable<bool> agendaContacto, Nullable<System.DateTime> agendaData, string agendaForma, Nullable<System.Guid> idUserInsert, Nullable<System.DateTime> dtInsert, ObjectParameter iDCONTACTO)
        {
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(System.Guid));
    
            var tipoContactoParameter = tipoContacto != null ?
                new ObjectParameter("tipoContacto", tipoContacto) :
                new ObjectParameter("tipoContacto", typeof(string));
    
            var idProspectParameter = idProspect.HasValue ?
                new ObjectParameter("IdProspect", idProspect) :
                new ObjectParameter("IdProspect", typeof(System.Guid));
    
            var dataContactoParameter = dataContacto.HasValue ?
                new ObjectParameter("dataContacto", dataContacto) :
                new ObjectParameter("dataContacto", typeof(System.DateTime));
    
            var formaContactoParameter = formaContacto != null ?
                new ObjectParameter("formaContacto", formaContacto) :
                new ObjectParameter("formaContacto", typeof(string));
    
            var origemUtenteParameter = origemUtente.HasValue ?
                new ObjectParameter("origemUtente", origemUtente) :
                new ObjectParameter("origemUtente", typeof(bool));
    
            var estadoNovoParameter = estadoNovo.HasValue ?
                new ObjectParameter("estadoNovo", estadoNovo) :
                new ObjectParameter("estadoNovo", typeof(int));
    
            var pratDespParameter = pratDesp.HasValue ?
                new ObjectParameter("pratDesp", pratDesp) :
                new ObjectParameter("pratDesp", typeof(bool));
    
            var pratDespTempoParameter = pratDespTempo.HasValue ?
                new ObjectParameter("pratDespTempo", pratDespTempo) :
                new ObjectParameter("pratDespTempo", typeof(int));
    
            var pratDespFormaParameter = pratDespForma != null ?
                new ObjectParameter("pratDespForma", pratDespForma) :
                new ObjectParameter("pratDespForma", typeof(string));
    
            var discParameter = disc != null ?
                new ObjectParameter("disc", disc) :
                new ObjectParameter("disc", typeof(string));
    
            var dorIdParameter = dorId.HasValue ?
                new ObjectParameter("dorId", dorId) :
                new ObjectParameter("dorId", typeof(int));
    
            var workflowIdParameter = workflowId.HasValue ?
                new ObjectParameter("workflowId", workflowId) :
                new ObjectParameter("workflowId", typeof(int));
    
            var assuntoParameter = assunto != null ?
                new ObjectParameter("assunto", assunto) :
                new ObjectParameter("assunto", typeof(string));
    
            var notasParameter = notas != null ?
                new ObjectParameter("notas", notas) :
                new ObjectParameter("notas", typeof(string));
    
            var agendaContactoParameter = agendaContacto.HasValue ?
                new ObjectParameter("agendaContacto", agendaContacto) :
                new ObjectParameter("agendaContacto", typeof(bool));
    
            var agendaDataParameter = agendaData.HasValue ?
                new ObjectParameter("agendaData", agendaData) :
                new ObjectParameter("agendaData", typeof(System.DateTime));
    
            var agendaFormaParameter = agendaForma != null ?
                new ObjectParameter("agendaForma", agendaForma) :
                new ObjectParameter("agendaForma", typeof(string));
    
            // The IdUserInsert and DtInsert values are supplied by the caller. The method adds no
            // user or clock value of its own, so a null here reaches the procedure as NULL.
            var idUserInsertParameter = idUserInsert.HasValue ?
                new ObjectParameter("IdUserInsert", idUserInsert) :
                new ObjectParameter("IdUserInsert", typeof(System.Guid));
    
            var dtInsertParameter = dtInsert.HasValue ?
                new ObjectParameter("DtInsert", dtInsert) :
                new ObjectParameter("DtInsert", typeof(System.DateTime));
    
            // Twenty-one parameters are passed here. The names are mixed case, such as IdUser and
            // tipoContacto, and each must match the function import exactly as written.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_insertContacto", idUserParameter, tipoContactoParameter, idProspectParameter, dataContactoParameter, formaContactoParameter, origemUtenteParameter, estadoNovoParameter, pratDespParameter, pratDespTempoParameter, pratDespFormaParameter, discParameter, dorIdParameter, workflowIdParameter, assuntoParameter, notasParameter, agendaContactoParameter, agendaDataParameter, agendaFormaParameter, idUserInsertParameter, dtInsertParameter, iDCONTACTO);
        }

        /// <summary>
        /// Runs spo_selectInscricaoHorariosDetalhe and returns its rows as
        /// spo_selectInscricaoHorariosDetalhe_Result. The filters are INS_ID, CEN_ID, PRO_ID,
        /// TAX_ID, TAX_UNIDUT, DATA and MOV_DISID, and each one may be NULL.
        /// </summary>
        public virtual ObjectResult<spo_selectInscricaoHorariosDetalhe_Result> spo_selectInscricaoHorariosDetalhe(Nullable<System.Guid> iNS_ID, string cEN_ID, Nullable<System.Guid> pRO_ID, Nullable<System.Guid> tAX_ID, string tAX_UNIDUT, Nullable<System.DateTime> dATA, Nullable<int> mOV_DISID)
        {
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));
    
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));
    
            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(System.Guid));
    
            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(System.Guid));
    
            var tAX_UNIDUTParameter = tAX_UNIDUT != null ?
                new ObjectParameter("TAX_UNIDUT", tAX_UNIDUT) :
                new ObjectParameter("TAX_UNIDUT", typeof(string));
    
            // The DATA DateTime is bound with whatever time part the caller gave it. The method
            // does no truncation to a date.
            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(System.DateTime));
    
            var mOV_DISIDParameter = mOV_DISID.HasValue ?
                new ObjectParameter("MOV_DISID", mOV_DISID) :
                new ObjectParameter("MOV_DISID", typeof(int));
    
            // As with the other row-returning method, the returned sequence can be enumerated only
            // once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectInscricaoHorariosDetalhe_Result>("spo_selectInscricaoHorariosDetalhe", iNS_IDParameter, cEN_IDParameter, pRO_IDParameter, tAX_IDParameter, tAX_UNIDUTParameter, dATAParameter, mOV_DISIDParameter);
        }
    }
}
