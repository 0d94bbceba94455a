/*
 * Wraps database stored functions as typed methods on the ESDataModel Entity Framework context,
 * one method per function. Each method turns every argument into a named ObjectParameter and then
 * passes them all to the underlying ObjectContext.ExecuteFunction under the function's name. A
 * null argument becomes a parameter that carries only its type. Methods without a result type
 * return the integer that the non-generic ExecuteFunction reports. The others return an
 * ObjectResult whose rows become the named result class or nullable Guids. The methods keep no
 * state of their own beyond the context, so they can be called in any order.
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
        /// Calls spo_updateTDocumento with thirteen values and returns the int from the non-generic
        /// ExecuteFunction, which is a count reported by the database rather than any row data. The
        /// method is virtual, so a derived or test context can override it.
        /// </summary>
        public virtual int spo_updateTDocumento(Nullable<int> tDO_EMPID, string tDO_DELEG, string tDO_CODTD, string tDO_DESCRICAO, Nullable<int> tDO_ULTNUM, string tDO_NATUREZA, Nullable<short> tDO_NCOPIAS, string tDO_DESTINO, Nullable<bool> tDO_CNTCLASSIFICAR, string tDO_CNTCODIGO, string tDO_CRIPTA, Nullable<System.DateTime> tDO_ULTEMITIDO, Nullable<System.Guid> iDUSER)
        {
            // Every argument below follows this pattern. A value becomes a parameter carrying it,
            // and null becomes a parameter carrying only its CLR type, so the function still
            // receives a typed NULL. For example, tDO_EMPID = 7 gives TDO_EMPID = 7, while
            // tDO_EMPID = null gives an int-typed TDO_EMPID with no value. The quoted string, not
            // the C# argument name, is what binds the value to the function's parameter.
            var tDO_EMPIDParameter = tDO_EMPID.HasValue ?
                new ObjectParameter("TDO_EMPID", tDO_EMPID) :
                new ObjectParameter("TDO_EMPID", typeof(int));
    
            // String arguments are tested with != null instead of HasValue. An empty string is not
            // null, so it is sent as an empty value and not as NULL.
            var tDO_DELEGParameter = tDO_DELEG != null ?
                new ObjectParameter("TDO_DELEG", tDO_DELEG) :
                new ObjectParameter("TDO_DELEG", typeof(string));
    
            var tDO_CODTDParameter = tDO_CODTD != null ?
                new ObjectParameter("TDO_CODTD", tDO_CODTD) :
                new ObjectParameter("TDO_CODTD", typeof(string));
    
            var tDO_DESCRICAOParameter = tDO_DESCRICAO != null ?
                new ObjectParameter("TDO_DESCRICAO", tDO_DESCRICAO) :
                new ObjectParameter("TDO_DESCRICAO", typeof(string));
    
            var tDO_ULTNUMParameter = tDO_ULTNUM.HasValue ?
                new ObjectParameter("TDO_ULTNUM", tDO_ULTNUM) :
                new ObjectParameter("TDO_ULTNUM", typeof(int));
    
            var tDO_NATUREZAParameter = tDO_NATUREZA != null ?
                new ObjectParameter("TDO_NATUREZA", tDO_NATUREZA) :
                new ObjectParameter("TDO_NATUREZA", typeof(string));
    
            // The short type keeps both branches consistent. A value such as 3 is passed as a
            // short, and null becomes a short-typed parameter, so the function sees the same type
            // either way.
            var tDO_NCOPIASParameter = tDO_NCOPIAS.HasValue ?
                new ObjectParameter("TDO_NCOPIAS", tDO_NCOPIAS) :
                new ObjectParameter("TDO_NCOPIAS", typeof(short));
    
            var tDO_DESTINOParameter = tDO_DESTINO != null ?
                new ObjectParameter("TDO_DESTINO", tDO_DESTINO) :
                new ObjectParameter("TDO_DESTINO", typeof(string));
    
            var tDO_CNTCLASSIFICARParameter = tDO_CNTCLASSIFICAR.HasValue ?
                new ObjectParameter("TDO_CNTCLASSIFICAR", tDO_CNTCLASSIFICAR) :
                new ObjectParameter("TDO_CNTCLASSIFICAR", typeof(bool));
    
            var tDO_CNTCODIGOParameter = tDO_CNTCODIGO != null ?
                new ObjectParameter("TDO_CNTCODIGO", tDO_CNTCODIGO) :
                new ObjectParameter("TDO_CNTCODIGO", typeof(string));
    
            var tDO_CRIPTAParameter = tDO_CRIPTA != null ?
                new ObjectParameter("TDO_CRIPTA", tDO_CRIPTA) :
                new ObjectParameter("TDO_CRIPTA", typeof(string));
    
            // A null ULTEMITIDO is sent as a DateTime-typed NULL. A value is passed as the full
            // DateTime it holds, including any time-of-day part.
            var tDO_ULTEMITIDOParameter = tDO_ULTEMITIDO.HasValue ?
                new ObjectParameter("TDO_ULTEMITIDO", tDO_ULTEMITIDO) :
                new ObjectParameter("TDO_ULTEMITIDO", typeof(System.DateTime));
    
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));
    
            // The cast to IObjectContextAdapter is needed because DbContext exposes its
            // ObjectContext only through that interface. Adding a parameter to the function means
            // adding both a method argument and a matching ObjectParameter to this call.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_updateTDocumento", tDO_EMPIDParameter, tDO_DELEGParameter, tDO_CODTDParameter, tDO_DESCRICAOParameter, tDO_ULTNUMParameter, tDO_NATUREZAParameter, tDO_NCOPIASParameter, tDO_DESTINOParameter, tDO_CNTCLASSIFICARParameter, tDO_CNTCODIGOParameter, tDO_CRIPTAParameter, tDO_ULTEMITIDOParameter, iDUSERParameter);
        }
    
        /// <summary>
        /// Runs spo_selectIndividuoExtractoFinanceiro and returns its rows as
        /// spo_selectIndividuoExtractoFinanceiro_Result objects. No argument is required at this
        /// level, and any null one reaches the function as a typed NULL, so the function alone
        /// decides what a missing filter means.
        /// </summary>
        public virtual ObjectResult<spo_selectIndividuoExtractoFinanceiro_Result> spo_selectIndividuoExtractoFinanceiro(Nullable<System.Guid> iND_ID, Nullable<System.Guid> eNT_ID, Nullable<System.DateTime> dATAINI, Nullable<System.DateTime> dATAFIM, Nullable<int> eMPID, string cENTRO, string cODTD, Nullable<int> nUMERO)
        {
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));
    
            var eNT_IDParameter = eNT_ID.HasValue ?
                new ObjectParameter("ENT_ID", eNT_ID) :
                new ObjectParameter("ENT_ID", typeof(System.Guid));
    
            var dATAINIParameter = dATAINI.HasValue ?
                new ObjectParameter("DATAINI", dATAINI) :
                new ObjectParameter("DATAINI", typeof(System.DateTime));
    
            var dATAFIMParameter = dATAFIM.HasValue ?
                new ObjectParameter("DATAFIM", dATAFIM) :
                new ObjectParameter("DATAFIM", typeof(System.DateTime));
    
            var eMPIDParameter = eMPID.HasValue ?
                new ObjectParameter("EMPID", eMPID) :
                new ObjectParameter("EMPID", typeof(int));
    
            var cENTROParameter = cENTRO != null ?
                new ObjectParameter("CENTRO", cENTRO) :
                new ObjectParameter("CENTRO", typeof(string));
    
            var cODTDParameter = cODTD != null ?
                new ObjectParameter("CODTD", cODTD) :
                new ObjectParameter("CODTD", typeof(string));
    
            var nUMEROParameter = nUMERO.HasValue ?
                new ObjectParameter("NUMERO", nUMERO) :
                new ObjectParameter("NUMERO", typeof(int));
    
            // The returned ObjectResult can be enumerated only once. A caller that needs the rows
            // more than once should copy them first, for example with ToList.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectIndividuoExtractoFinanceiro_Result>("spo_selectIndividuoExtractoFinanceiro", iND_IDParameter, eNT_IDParameter, dATAINIParameter, dATAFIMParameter, eMPIDParameter, cENTROParameter, cODTDParameter, nUMEROParameter);
        }
    
        /// <summary>
        /// Runs spo_insertIntCntMaster with twelve values and returns its rows as
        /// spo_insertIntCntMaster_Result objects. The two totals are passed as decimals, and a null
        /// total is sent as a decimal-typed NULL.
        /// </summary>
        public virtual ObjectResult<spo_insertIntCntMaster_Result> spo_insertIntCntMaster(Nullable<System.Guid> iDUSER, Nullable<bool> cNTM_EMPRESA, string cNTM_CENID, Nullable<System.DateTime> cNTM_DATA, Nullable<int> cNTM_CNTID, Nullable<bool> cNTM_STATUS, string cNMT_FICHEIRO, Nullable<System.DateTime> cNTM_DATAINICIAL, Nullable<System.DateTime> cNTM_DATAFINAL, Nullable<int> cNTM_NDOCUMENTOS, Nullable<decimal> cNTM_TDEBITO, Nullable<decimal> cNTM_TCREDITO)
        {
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));
    
            var cNTM_EMPRESAParameter = cNTM_EMPRESA.HasValue ?
                new ObjectParameter("CNTM_EMPRESA", cNTM_EMPRESA) :
                new ObjectParameter("CNTM_EMPRESA", typeof(bool));
    
            var cNTM_CENIDParameter = cNTM_CENID != null ?
                new ObjectParameter("CNTM_CENID", cNTM_CENID) :
                new ObjectParameter("CNTM_CENID", typeof(string));
    
            var cNTM_DATAParameter = cNTM_DATA.HasValue ?
                new ObjectParameter("CNTM_DATA", cNTM_DATA) :
                new ObjectParameter("CNTM_DATA", typeof(System.DateTime));
    
            var cNTM_CNTIDParameter = cNTM_CNTID.HasValue ?
                new ObjectParameter("CNTM_CNTID", cNTM_CNTID) :
                new ObjectParameter("CNTM_CNTID", typeof(int));
    
            var cNTM_STATUSParameter = cNTM_STATUS.HasValue ?
                new ObjectParameter("CNTM_STATUS", cNTM_STATUS) :
                new ObjectParameter("CNTM_STATUS", typeof(bool));
    
            // This parameter name starts with CNMT, unlike the CNTM prefix of the parameters
            // around it. Because the string is what binds to the function's parameter, it must
            // keep matching that parameter's name exactly.
            var cNMT_FICHEIROParameter = cNMT_FICHEIRO != null ?
                new ObjectParameter("CNMT_FICHEIRO", cNMT_FICHEIRO) :
                new ObjectParameter("CNMT_FICHEIRO", typeof(string));
    
            var cNTM_DATAINICIALParameter = cNTM_DATAINICIAL.HasValue ?
                new ObjectParameter("CNTM_DATAINICIAL", cNTM_DATAINICIAL) :
                new ObjectParameter("CNTM_DATAINICIAL", typeof(System.DateTime));
    
            var cNTM_DATAFINALParameter = cNTM_DATAFINAL.HasValue ?
                new ObjectParameter("CNTM_DATAFINAL", cNTM_DATAFINAL) :
                new ObjectParameter("CNTM_DATAFINAL", typeof(System.DateTime));
    
            var cNTM_NDOCUMENTOSParameter = cNTM_NDOCUMENTOS.HasValue ?
                new ObjectParameter("CNTM_NDOCUMENTOS", cNTM_NDOCUMENTOS) :
                new ObjectParameter("CNTM_NDOCUMENTOS", typeof(int));
    
            var cNTM_TDEBITOParameter = cNTM_TDEBITO.HasValue ?
                new ObjectParameter("CNTM_TDEBITO", cNTM_TDEBITO) :
                new ObjectParameter("CNTM_TDEBITO", typeof(decimal));
    
            var cNTM_TCREDITOParameter = cNTM_TCREDITO.HasValue ?
                new ObjectParameter("CNTM_TCREDITO", cNTM_TCREDITO) :
                new ObjectParameter("CNTM_TCREDITO", typeof(decimal));
    
            // ExecuteFunction with a type argument fills each spo_insertIntCntMaster_Result from
            // the returned columns. If the function's result columns change, the result class has
            // to change with them.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertIntCntMaster_Result>("spo_insertIntCntMaster", iDUSERParameter, cNTM_EMPRESAParameter, cNTM_CENIDParameter, cNTM_DATAParameter, cNTM_CNTIDParameter, cNTM_STATUSParameter, cNMT_FICHEIROParameter, cNTM_DATAINICIALParameter, cNTM_DATAFINALParameter, cNTM_NDOCUMENTOSParameter, cNTM_TDEBITOParameter, cNTM_TCREDITOParameter);
        }
    
        /// <summary>
        /// Runs spo_updateCntDocumento with seven values, including the flags PROCESSADO and
        /// MPPROCESSADO. Unlike spo_updateTDocumento, it returns rows as
        /// spo_updateCntDocumento_Result instead of a bare count.
        /// </summary>
        public virtual ObjectResult<spo_updateCntDocumento_Result> spo_updateCntDocumento(Nullable<int> cMA_EMPID, string cMA_CENTRO, string cMA_CODTD, Nullable<int> cMA_NUMERO, Nullable<int> cMA_CNTMID, Nullable<bool> pROCESSADO, Nullable<bool> mPPROCESSADO)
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
    
            var cMA_CNTMIDParameter = cMA_CNTMID.HasValue ?
                new ObjectParameter("CMA_CNTMID", cMA_CNTMID) :
                new ObjectParameter("CMA_CNTMID", typeof(int));
    
            // A false flag and a null flag reach the function differently: false is sent as the
            // value false, and null as a bool-typed NULL.
            var pROCESSADOParameter = pROCESSADO.HasValue ?
                new ObjectParameter("PROCESSADO", pROCESSADO) :
                new ObjectParameter("PROCESSADO", typeof(bool));
    
            var mPPROCESSADOParameter = mPPROCESSADO.HasValue ?
                new ObjectParameter("MPPROCESSADO", mPPROCESSADO) :
                new ObjectParameter("MPPROCESSADO", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_updateCntDocumento_Result>("spo_updateCntDocumento", cMA_EMPIDParameter, cMA_CENTROParameter, cMA_CODTDParameter, cMA_NUMEROParameter, cMA_CNTMIDParameter, pROCESSADOParameter, mPPROCESSADOParameter);
        }
    
        /// <summary>
        /// Runs spo_selectDocumentoDetalhes with CDE_EMPID, CDE_CENTRO, CDE_CODTD and CDE_NUMERO,
        /// and returns its rows as spo_selectDocumentoDetalhes_Result objects.
        /// </summary>
        public virtual ObjectResult<spo_selectDocumentoDetalhes_Result> spo_selectDocumentoDetalhes(Nullable<int> cDE_EMPID, string cDE_CENTRO, string cDE_CODTD, Nullable<int> cDE_NUMERO)
        {
            var cDE_EMPIDParameter = cDE_EMPID.HasValue ?
                new ObjectParameter("CDE_EMPID", cDE_EMPID) :
                new ObjectParameter("CDE_EMPID", typeof(int));
    
            var cDE_CENTROParameter = cDE_CENTRO != null ?
                new ObjectParameter("CDE_CENTRO", cDE_CENTRO) :
                new ObjectParameter("CDE_CENTRO", typeof(string));
    
            var cDE_CODTDParameter = cDE_CODTD != null ?
                new ObjectParameter("CDE_CODTD", cDE_CODTD) :
                new ObjectParameter("CDE_CODTD", typeof(string));
    
            var cDE_NUMEROParameter = cDE_NUMERO.HasValue ?
                new ObjectParameter("CDE_NUMERO", cDE_NUMERO) :
                new ObjectParameter("CDE_NUMERO", typeof(int));
    
            // Like every generic call here, this returns an ObjectResult that can be read only
            // once, with one result object per row.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectDocumentoDetalhes_Result>("spo_selectDocumentoDetalhes", cDE_EMPIDParameter, cDE_CENTROParameter, cDE_CODTDParameter, cDE_NUMEROParameter);
        }
    
        /// <summary>
        /// Runs spo_updateFacturaRecVerde with eight values. Like spo_updateTDocumento, it returns
        /// only the int from the non-generic ExecuteFunction, so the caller gets no rows back.
        /// </summary>
        public virtual int spo_updateFacturaRecVerde(Nullable<System.Guid> idUser, Nullable<int> eMPID, string cENTRO, string cODTD, Nullable<int> nUMERO, string rEC_NUMERO, Nullable<System.DateTime> rEC_DATA, Nullable<decimal> rEC_VALOR)
        {
            // The name here is IdUser, while spo_updateTDocumento uses IDUSER. Each string has to
            // match the parameter of its own function, so the two are not interchangeable.
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(System.Guid));
    
            var eMPIDParameter = eMPID.HasValue ?
                new ObjectParameter("EMPID", eMPID) :
                new ObjectParameter("EMPID", typeof(int));
    
            var cENTROParameter = cENTRO != null ?
                new ObjectParameter("CENTRO", cENTRO) :
                new ObjectParameter("CENTRO", typeof(string));
    
            var cODTDParameter = cODTD != null ?
                new ObjectParameter("CODTD", cODTD) :
                new ObjectParameter("CODTD", typeof(string));
    
            var nUMEROParameter = nUMERO.HasValue ?
                new ObjectParameter("NUMERO", nUMERO) :
                new ObjectParameter("NUMERO", typeof(int));
    
            var rEC_NUMEROParameter = rEC_NUMERO != null ?
                new ObjectParameter("REC_NUMERO", rEC_NUMERO) :
                new ObjectParameter("REC_NUMERO", typeof(string));
    
            var rEC_DATAParameter = rEC_DATA.HasValue ?
                new ObjectParameter("REC_DATA", rEC_DATA) :
                new ObjectParameter("REC_DATA", typeof(System.DateTime));
    
            // REC_VALOR is a decimal, so a value such as 12.50m is passed as a decimal, and null
            // is sent as a decimal-typed NULL.
            var rEC_VALORParameter = rEC_VALOR.HasValue ?
                new ObjectParameter("REC_VALOR", rEC_VALOR) :
                new ObjectParameter("REC_VALOR", typeof(decimal));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_updateFacturaRecVerde", idUserParameter, eMPIDParameter, cENTROParameter, cODTDParameter, nUMEROParameter, rEC_NUMEROParameter, rEC_DATAParameter, rEC_VALORParameter);
        }
    
        /// <summary>
        /// Runs spo_selectIndividuoInscricoesAbatimento with three Guid values and the SOACTUAIS
        /// flag, returning spo_selectIndividuoInscricoesAbatimento_Result rows. Any of the four may
        /// be null and is then sent as a typed NULL.
        /// </summary>
        public virtual ObjectResult<spo_selectIndividuoInscricoesAbatimento_Result> spo_selectIndividuoInscricoesAbatimento(Nullable<System.Guid> iND_ID, Nullable<System.Guid> eNT_ID, Nullable<System.Guid> iNS_ID, Nullable<bool> sOACTUAIS)
        {
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));
    
            var eNT_IDParameter = eNT_ID.HasValue ?
                new ObjectParameter("ENT_ID", eNT_ID) :
                new ObjectParameter("ENT_ID", typeof(System.Guid));
    
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));
    
            var sOACTUAISParameter = sOACTUAIS.HasValue ?
                new ObjectParameter("SOACTUAIS", sOACTUAIS) :
                new ObjectParameter("SOACTUAIS", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectIndividuoInscricoesAbatimento_Result>("spo_selectIndividuoInscricoesAbatimento", iND_IDParameter, eNT_IDParameter, iNS_IDParameter, sOACTUAISParameter);
        }
    
        /// <summary>
        /// Runs spo_insertPontosMovimento with eleven values and reads its single-column result as
        /// nullable Guids. A row holding NULL therefore comes back as null instead of failing. A
        /// caller wanting one id can use FirstOrDefault, which also yields null when no rows are
        /// returned.
        /// </summary>
        public virtual ObjectResult<Nullable<System.Guid>> spo_insertPontosMovimento(Nullable<System.Guid> idUser, Nullable<System.Guid> idUtente, Nullable<System.DateTime> data, Nullable<bool> manual, Nullable<int> tipo, string descricao, Nullable<int> pontos, Nullable<System.Guid> idInscricao, Nullable<System.Guid> idMovimento, Nullable<System.Guid> idCheckin, Nullable<System.Guid> idDocDetalhe)
        {
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(System.Guid));
    
            var idUtenteParameter = idUtente.HasValue ?
                new ObjectParameter("IdUtente", idUtente) :
                new ObjectParameter("IdUtente", typeof(System.Guid));
    
            var dataParameter = data.HasValue ?
                new ObjectParameter("Data", data) :
                new ObjectParameter("Data", typeof(System.DateTime));
    
            var manualParameter = manual.HasValue ?
                new ObjectParameter("Manual", manual) :
                new ObjectParameter("Manual", typeof(bool));
    
            var tipoParameter = tipo.HasValue ?
                new ObjectParameter("Tipo", tipo) :
                new ObjectParameter("Tipo", typeof(int));
    
            var descricaoParameter = descricao != null ?
                new ObjectParameter("Descricao", descricao) :
                new ObjectParameter("Descricao", typeof(string));
    
            var pontosParameter = pontos.HasValue ?
                new ObjectParameter("Pontos", pontos) :
                new ObjectParameter("Pontos", typeof(int));
    
            // The four Guid ids from here on are each optional on their own. Any mix of them can
            // be null, and each null is sent as a Guid-typed NULL.
            var idInscricaoParameter = idInscricao.HasValue ?
                new ObjectParameter("IdInscricao", idInscricao) :
                new ObjectParameter("IdInscricao", typeof(System.Guid));
    
            var idMovimentoParameter = idMovimento.HasValue ?
                new ObjectParameter("IdMovimento", idMovimento) :
                new ObjectParameter("IdMovimento", typeof(System.Guid));
    
            var idCheckinParameter = idCheckin.HasValue ?
                new ObjectParameter("IdCheckin", idCheckin) :
                new ObjectParameter("IdCheckin", typeof(System.Guid));
    
            var idDocDetalheParameter = idDocDetalhe.HasValue ?
                new ObjectParameter("IdDocDetalhe", idDocDetalhe) :
                new ObjectParameter("IdDocDetalhe", typeof(System.Guid));
    
            // The type argument Nullable<Guid> makes EF read a scalar column rather than fill a
            // result class.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<System.Guid>>("spo_insertPontosMovimento", idUserParameter, idUtenteParameter, dataParameter, manualParameter, tipoParameter, descricaoParameter, pontosParameter, idInscricaoParameter, idMovimentoParameter, idCheckinParameter, idDocDetalheParameter);
        }
    
        /// <summary>
        /// Runs spo_selectIndividuoInscricoes with IND_ID alone. Passing null still sends the
        /// parameter, as a Guid-typed NULL, rather than leaving it out.
        /// </summary>
        public virtual ObjectResult<spo_selectIndividuoInscricoes_Result> spo_selectIndividuoInscricoes(Nullable<System.Guid> iND_ID)
        {
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectIndividuoInscricoes_Result>("spo_selectIndividuoInscricoes", iND_IDParameter);
        }
    
        /// <summary>
        /// Unlike the other methods, four arguments here are ObjectParameter objects that the
        /// caller builds and passes straight through, which is the usual EF way to receive output
        /// values. The caller creates each one with the function's parameter name and a CLR type,
        /// then reads its Value once the call returns.
        /// </summary>
        public virtual int spo_selectConfiguracao(Nullable<int> id, ObjectParameter valor, ObjectParameter tipo, ObjectParameter maximo, ObjectParameter possiveis)
        {
            var idParameter = id.HasValue ?
                new ObjectParameter("id", id) :
                new ObjectParameter("id", typeof(int));
    
            // Only id is built here; valor, tipo, maximo and possiveis go in unchanged, with
            // whatever names and types the caller gave them. The returned int is the count from
            // ExecuteFunction, not the configuration data, which arrives only through those four
            // parameters.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_selectConfiguracao", idParameter, valor, tipo, maximo, possiveis);
        }
    }
}
