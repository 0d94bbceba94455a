/*
 * Adds stored-procedure wrappers to the ESDataModel context. Each wrapper turns its arguments into
 * ObjectParameter objects named after the procedure's parameters, then runs the procedure through
 * the underlying ObjectContext with ExecuteFunction. A null argument still produces a parameter,
 * typed by CLR type with no value, so the procedure always receives the full parameter list and
 * sees NULL for missing inputs. Output values come back through ObjectParameter objects that the
 * caller creates and passes in. Each call returns an ObjectResult that can be enumerated only
 * once.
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
        /// Takes an int key and three strings. Any null argument is sent as a database NULL of the
        /// matching type.
        /// </summary>
        public virtual ObjectResult<spo_selectDocumentoProximo_Result> spo_selectDocumentoProximo(Nullable<int> tDO_EMPID, string tDO_DELEG, string tDO_CODTD, string cONFIG_NUMERACAO)
        {
            // With a value, for example 5, the parameter is created from the value and carries 5.
            // Without one, the parameter is typed as int and its Value stays null.
            var tDO_EMPIDParameter = tDO_EMPID.HasValue ?
                new ObjectParameter("TDO_EMPID", tDO_EMPID) :
                new ObjectParameter("TDO_EMPID", typeof(int));
    
            var tDO_DELEGParameter = tDO_DELEG != null ?
                new ObjectParameter("TDO_DELEG", tDO_DELEG) :
                new ObjectParameter("TDO_DELEG", typeof(string));
    
            var tDO_CODTDParameter = tDO_CODTD != null ?
                new ObjectParameter("TDO_CODTD", tDO_CODTD) :
                new ObjectParameter("TDO_CODTD", typeof(string));
    
            var cONFIG_NUMERACAOParameter = cONFIG_NUMERACAO != null ?
                new ObjectParameter("CONFIG_NUMERACAO", cONFIG_NUMERACAO) :
                new ObjectParameter("CONFIG_NUMERACAO", typeof(string));
    
            // The function name and parameter names must match the function import in the model; a
            // mismatch fails only at run time.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectDocumentoProximo_Result>("spo_selectDocumentoProximo", tDO_EMPIDParameter, tDO_DELEGParameter, tDO_CODTDParameter, cONFIG_NUMERACAOParameter);
        }
    
        /// <summary>
        /// renovada is an output parameter supplied by the caller. Its Value is filled in by the
        /// procedure and can be read once the returned results have been consumed.
        /// </summary>
        public virtual ObjectResult<spo_updateInscricaoRenovacao_Result> spo_updateInscricaoRenovacao(Nullable<System.Guid> uSER_ID, Nullable<System.Guid> iNS_ID, Nullable<System.Guid> tAX_ID, string tAX_UNIDMEDREN, Nullable<System.DateTime> dATA_INICIO, ObjectParameter renovada)
        {
            // The three Guid keys follow the same rule: a missing value becomes a Guid-typed
            // parameter with a null Value.
            var uSER_IDParameter = uSER_ID.HasValue ?
                new ObjectParameter("USER_ID", uSER_ID) :
                new ObjectParameter("USER_ID", typeof(System.Guid));
    
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));
    
            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(System.Guid));
    
            var tAX_UNIDMEDRENParameter = tAX_UNIDMEDREN != null ?
                new ObjectParameter("TAX_UNIDMEDREN", tAX_UNIDMEDREN) :
                new ObjectParameter("TAX_UNIDMEDREN", typeof(string));
    
            // A missing start date is sent as a DateTime-typed NULL rather than being left out.
            var dATA_INICIOParameter = dATA_INICIO.HasValue ?
                new ObjectParameter("DATA_INICIO", dATA_INICIO) :
                new ObjectParameter("DATA_INICIO", typeof(System.DateTime));
    
            // renovada is passed exactly as the caller built it. Its name and type must match the
            // procedure's output parameter.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_updateInscricaoRenovacao_Result>("spo_updateInscricaoRenovacao", uSER_IDParameter, iNS_IDParameter, tAX_IDParameter, tAX_UNIDMEDRENParameter, dATA_INICIOParameter, renovada);
        }
    
        /// <summary>
        /// Takes a single Guid key. Passing null sends a NULL ENT_ID, and what comes back is
        /// decided by the procedure.
        /// </summary>
        public virtual ObjectResult<spo_selectEntidade_Result> spo_selectEntidade(Nullable<System.Guid> eNT_ID)
        {
            var eNT_IDParameter = eNT_ID.HasValue ?
                new ObjectParameter("ENT_ID", eNT_ID) :
                new ObjectParameter("ENT_ID", typeof(System.Guid));
    
            // The result is read lazily: the rows are materialized as spo_selectEntidade_Result
            // objects while the ObjectResult is being enumerated.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectEntidade_Result>("spo_selectEntidade", eNT_IDParameter);
        }
    
        /// <summary>
        /// Same pattern as spo_selectEntidade, but keyed by an int. For example,
        /// spo_selectEmpresa(3) sends EMP_ID = 3, and spo_selectEmpresa(null) sends EMP_ID as NULL.
        /// </summary>
        public virtual ObjectResult<spo_selectEmpresa_Result> spo_selectEmpresa(Nullable<int> eMP_ID)
        {
            var eMP_IDParameter = eMP_ID.HasValue ?
                new ObjectParameter("EMP_ID", eMP_ID) :
                new ObjectParameter("EMP_ID", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectEmpresa_Result>("spo_selectEmpresa", eMP_IDParameter);
        }
    
        /// <summary>
        /// Both Guid keys are always sent, each one as a value or as a typed NULL, so the procedure
        /// can accept either one or both.
        /// </summary>
        public virtual ObjectResult<spo_contrato_Result> spo_contrato(Nullable<System.Guid> iND_ID, Nullable<System.Guid> iNS_ID)
        {
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));
    
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_contrato_Result>("spo_contrato", iND_IDParameter, iNS_IDParameter);
        }
    
        /// <summary>
        /// CEN_ID is a string, not a Guid, so it is checked against null rather than with HasValue.
        /// </summary>
        public virtual ObjectResult<spo_selectProfissionalHorariosCheckin_Result> spo_selectProfissionalHorariosCheckin(string cEN_ID, Nullable<System.Guid> tEC_ID, Nullable<System.DateTime> dATA, Nullable<bool> todos)
        {
            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));
    
            var tEC_IDParameter = tEC_ID.HasValue ?
                new ObjectParameter("TEC_ID", tEC_ID) :
                new ObjectParameter("TEC_ID", typeof(System.Guid));
    
            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(System.DateTime));
    
            var todosParameter = todos.HasValue ?
                new ObjectParameter("Todos", todos) :
                new ObjectParameter("Todos", typeof(bool));
    
            // The order of the parameters in this call follows the method signature.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectProfissionalHorariosCheckin_Result>("spo_selectProfissionalHorariosCheckin", cEN_IDParameter, tEC_IDParameter, dATAParameter, todosParameter);
        }
    
        /// <summary>
        /// Records a movement from 28 typed inputs plus mOV_ID, an output parameter the caller
        /// creates. After the results are consumed, mOV_ID holds what the procedure returned for
        /// it.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> spo_insertProfissionalCheckin(Nullable<System.Guid> iNS_ID, Nullable<int> mOV_CARNUMERO, Nullable<System.Guid> mOV_INDID, Nullable<System.Guid> mOV_PROFID, Nullable<System.DateTime> mOV_DATA, string mOV_DMSGCOD, Nullable<int> mOV_SCAIDENTITY, Nullable<int> mOV_DISID, string mOV_SENTIDO, string mOV_CENID, Nullable<System.Guid> mOV_CPRID, Nullable<System.Guid> mOV_HOMID, Nullable<System.Guid> mOV_HODID, Nullable<int> mOV_DURACAO, Nullable<bool> mOV_MANUAL, Nullable<decimal> mOV_EMDIVIDA, Nullable<decimal> mOV_SESSSALDO, Nullable<decimal> mOV_SESSCONSUMO, Nullable<decimal> mOV_ULSALDO, Nullable<decimal> mOV_ULCONSUMO, Nullable<int> mOV_PONSALDO, Nullable<int> mOV_PONCONSUMO, Nullable<bool> mOV_SDD, Nullable<bool> mOV_EMPRESA, string mOV_MOTIVO, Nullable<int> mOV_MSGDISID, Nullable<System.Guid> mOV_OPINSERT, Nullable<System.Guid> mOV_SUBSTITUIDO, ObjectParameter mOV_ID)
        {
            // Every input below follows one rule. A nullable struct is checked with HasValue and a
            // string is checked against null, so all 28 parameters are always sent.
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));
    
            var mOV_CARNUMEROParameter = mOV_CARNUMERO.HasValue ?
                new ObjectParameter("MOV_CARNUMERO", mOV_CARNUMERO) :
                new ObjectParameter("MOV_CARNUMERO", typeof(int));
    
            var mOV_INDIDParameter = mOV_INDID.HasValue ?
                new ObjectParameter("MOV_INDID", mOV_INDID) :
                new ObjectParameter("MOV_INDID", typeof(System.Guid));
    
            var mOV_PROFIDParameter = mOV_PROFID.HasValue ?
                new ObjectParameter("MOV_PROFID", mOV_PROFID) :
                new ObjectParameter("MOV_PROFID", typeof(System.Guid));
    
            var mOV_DATAParameter = mOV_DATA.HasValue ?
                new ObjectParameter("MOV_DATA", mOV_DATA) :
                new ObjectParameter("MOV_DATA", typeof(System.DateTime));
    
            var mOV_DMSGCODParameter = mOV_DMSGCOD != null ?
                new ObjectParameter("MOV_DMSGCOD", mOV_DMSGCOD) :
                new ObjectParameter("MOV_DMSGCOD", typeof(string));
    
            var mOV_SCAIDENTITYParameter = mOV_SCAIDENTITY.HasValue ?
                new ObjectParameter("MOV_SCAIDENTITY", mOV_SCAIDENTITY) :
                new ObjectParameter("MOV_SCAIDENTITY", typeof(int));
    
            var mOV_DISIDParameter = mOV_DISID.HasValue ?
                new ObjectParameter("MOV_DISID", mOV_DISID) :
                new ObjectParameter("MOV_DISID", typeof(int));
    
            var mOV_SENTIDOParameter = mOV_SENTIDO != null ?
                new ObjectParameter("MOV_SENTIDO", mOV_SENTIDO) :
                new ObjectParameter("MOV_SENTIDO", typeof(string));
    
            var mOV_CENIDParameter = mOV_CENID != null ?
                new ObjectParameter("MOV_CENID", mOV_CENID) :
                new ObjectParameter("MOV_CENID", typeof(string));
    
            var mOV_CPRIDParameter = mOV_CPRID.HasValue ?
                new ObjectParameter("MOV_CPRID", mOV_CPRID) :
                new ObjectParameter("MOV_CPRID", typeof(System.Guid));
    
            var mOV_HOMIDParameter = mOV_HOMID.HasValue ?
                new ObjectParameter("MOV_HOMID", mOV_HOMID) :
                new ObjectParameter("MOV_HOMID", typeof(System.Guid));
    
            var mOV_HODIDParameter = mOV_HODID.HasValue ?
                new ObjectParameter("MOV_HODID", mOV_HODID) :
                new ObjectParameter("MOV_HODID", typeof(System.Guid));
    
            var mOV_DURACAOParameter = mOV_DURACAO.HasValue ?
                new ObjectParameter("MOV_DURACAO", mOV_DURACAO) :
                new ObjectParameter("MOV_DURACAO", typeof(int));
    
            var mOV_MANUALParameter = mOV_MANUAL.HasValue ?
                new ObjectParameter("MOV_MANUAL", mOV_MANUAL) :
                new ObjectParameter("MOV_MANUAL", typeof(bool));
    
            // The decimal inputs use typeof(decimal) when missing, so the provider still knows
            // each NULL parameter's type.
            var mOV_EMDIVIDAParameter = mOV_EMDIVIDA.HasValue ?
                new ObjectParameter("MOV_EMDIVIDA", mOV_EMDIVIDA) :
                new ObjectParameter("MOV_EMDIVIDA", typeof(decimal));
    
            var mOV_SESSSALDOParameter = mOV_SESSSALDO.HasValue ?
                new ObjectParameter("MOV_SESSSALDO", mOV_SESSSALDO) :
                new ObjectParameter("MOV_SESSSALDO", typeof(decimal));
    
            var mOV_SESSCONSUMOParameter = mOV_SESSCONSUMO.HasValue ?
                new ObjectParameter("MOV_SESSCONSUMO", mOV_SESSCONSUMO) :
                new ObjectParameter("MOV_SESSCONSUMO", typeof(decimal));
    
            var mOV_ULSALDOParameter = mOV_ULSALDO.HasValue ?
                new ObjectParameter("MOV_ULSALDO", mOV_ULSALDO) :
                new ObjectParameter("MOV_ULSALDO", typeof(decimal));
    
            var mOV_ULCONSUMOParameter = mOV_ULCONSUMO.HasValue ?
                new ObjectParameter("MOV_ULCONSUMO", mOV_ULCONSUMO) :
                new ObjectParameter("MOV_ULCONSUMO", typeof(decimal));
    
            var mOV_PONSALDOParameter = mOV_PONSALDO.HasValue ?
                new ObjectParameter("MOV_PONSALDO", mOV_PONSALDO) :
                new ObjectParameter("MOV_PONSALDO", typeof(int));
    
            var mOV_PONCONSUMOParameter = mOV_PONCONSUMO.HasValue ?
                new ObjectParameter("MOV_PONCONSUMO", mOV_PONCONSUMO) :
                new ObjectParameter("MOV_PONCONSUMO", typeof(int));
    
            var mOV_SDDParameter = mOV_SDD.HasValue ?
                new ObjectParameter("MOV_SDD", mOV_SDD) :
                new ObjectParameter("MOV_SDD", typeof(bool));
    
            var mOV_EMPRESAParameter = mOV_EMPRESA.HasValue ?
                new ObjectParameter("MOV_EMPRESA", mOV_EMPRESA) :
                new ObjectParameter("MOV_EMPRESA", typeof(bool));
    
            // An empty string is not null, so it is sent as an empty value rather than as NULL.
            var mOV_MOTIVOParameter = mOV_MOTIVO != null ?
                new ObjectParameter("MOV_MOTIVO", mOV_MOTIVO) :
                new ObjectParameter("MOV_MOTIVO", typeof(string));
    
            var mOV_MSGDISIDParameter = mOV_MSGDISID.HasValue ?
                new ObjectParameter("MOV_MSGDISID", mOV_MSGDISID) :
                new ObjectParameter("MOV_MSGDISID", typeof(int));
    
            var mOV_OPINSERTParameter = mOV_OPINSERT.HasValue ?
                new ObjectParameter("MOV_OPINSERT", mOV_OPINSERT) :
                new ObjectParameter("MOV_OPINSERT", typeof(System.Guid));
    
            var mOV_SUBSTITUIDOParameter = mOV_SUBSTITUIDO.HasValue ?
                new ObjectParameter("MOV_SUBSTITUIDO", mOV_SUBSTITUIDO) :
                new ObjectParameter("MOV_SUBSTITUIDO", typeof(System.Guid));
    
            // The result is a sequence of nullable ints, one per row, from the procedure's single
            // returned column. mOV_ID is added last, after the 28 inputs built above.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("spo_insertProfissionalCheckin", iNS_IDParameter, mOV_CARNUMEROParameter, mOV_INDIDParameter, mOV_PROFIDParameter, mOV_DATAParameter, mOV_DMSGCODParameter, mOV_SCAIDENTITYParameter, mOV_DISIDParameter, mOV_SENTIDOParameter, mOV_CENIDParameter, mOV_CPRIDParameter, mOV_HOMIDParameter, mOV_HODIDParameter, mOV_DURACAOParameter, mOV_MANUALParameter, mOV_EMDIVIDAParameter, mOV_SESSSALDOParameter, mOV_SESSCONSUMOParameter, mOV_ULSALDOParameter, mOV_ULCONSUMOParameter, mOV_PONSALDOParameter, mOV_PONCONSUMOParameter, mOV_SDDParameter, mOV_EMPRESAParameter, mOV_MOTIVOParameter, mOV_MSGDISIDParameter, mOV_OPINSERTParameter, mOV_SUBSTITUIDOParameter, mOV_ID);
        }
    
        /// <summary>
        /// Takes a string identifier and twelve more inputs. Every input is sent as a parameter
        /// even when it is null.
        /// </summary>
        public virtual ObjectResult<spo_selectControloDeAcessos_Result> spo_selectControloDeAcessos(string iDENTIFICADOR, Nullable<int> sERVERID, Nullable<int> dEVICEID, Nullable<int> mSGDISID, string cENID, Nullable<short> nPASSBACK, string sENTIDO, Nullable<bool> vALIDAPASSBACK, Nullable<bool> cONTROLOPONTO, Nullable<System.DateTime> dATA, Nullable<System.Guid> oPERADOR, Nullable<bool> mANUAL, Nullable<System.Guid> pROJETO)
        {
            var iDENTIFICADORParameter = iDENTIFICADOR != null ?
                new ObjectParameter("IDENTIFICADOR", iDENTIFICADOR) :
                new ObjectParameter("IDENTIFICADOR", typeof(string));
    
            var sERVERIDParameter = sERVERID.HasValue ?
                new ObjectParameter("SERVERID", sERVERID) :
                new ObjectParameter("SERVERID", typeof(int));
    
            var dEVICEIDParameter = dEVICEID.HasValue ?
                new ObjectParameter("DEVICEID", dEVICEID) :
                new ObjectParameter("DEVICEID", typeof(int));
    
            var mSGDISIDParameter = mSGDISID.HasValue ?
                new ObjectParameter("MSGDISID", mSGDISID) :
                new ObjectParameter("MSGDISID", typeof(int));
    
            var cENIDParameter = cENID != null ?
                new ObjectParameter("CENID", cENID) :
                new ObjectParameter("CENID", typeof(string));
    
            // NPASSBACK is a short, so a missing value is typed as short; an int-typed NULL would
            // not match the function import's declared type.
            var nPASSBACKParameter = nPASSBACK.HasValue ?
                new ObjectParameter("NPASSBACK", nPASSBACK) :
                new ObjectParameter("NPASSBACK", typeof(short));
    
            var sENTIDOParameter = sENTIDO != null ?
                new ObjectParameter("SENTIDO", sENTIDO) :
                new ObjectParameter("SENTIDO", typeof(string));
    
            var vALIDAPASSBACKParameter = vALIDAPASSBACK.HasValue ?
                new ObjectParameter("VALIDAPASSBACK", vALIDAPASSBACK) :
                new ObjectParameter("VALIDAPASSBACK", typeof(bool));
    
            var cONTROLOPONTOParameter = cONTROLOPONTO.HasValue ?
                new ObjectParameter("CONTROLOPONTO", cONTROLOPONTO) :
                new ObjectParameter("CONTROLOPONTO", typeof(bool));
    
            var dATAParameter = dATA.HasValue ?
                new ObjectParameter("DATA", dATA) :
                new ObjectParameter("DATA", typeof(System.DateTime));
    
            var oPERADORParameter = oPERADOR.HasValue ?
                new ObjectParameter("OPERADOR", oPERADOR) :
                new ObjectParameter("OPERADOR", typeof(System.Guid));
    
            var mANUALParameter = mANUAL.HasValue ?
                new ObjectParameter("MANUAL", mANUAL) :
                new ObjectParameter("MANUAL", typeof(bool));
    
            var pROJETOParameter = pROJETO.HasValue ?
                new ObjectParameter("PROJETO", pROJETO) :
                new ObjectParameter("PROJETO", typeof(System.Guid));
    
            // Thirteen parameters are passed, in the same order as the method arguments. Each
            // returned row is materialized as a spo_selectControloDeAcessos_Result.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectControloDeAcessos_Result>("spo_selectControloDeAcessos", iDENTIFICADORParameter, sERVERIDParameter, dEVICEIDParameter, mSGDISIDParameter, cENIDParameter, nPASSBACKParameter, sENTIDOParameter, vALIDAPASSBACKParameter, cONTROLOPONTOParameter, dATAParameter, oPERADORParameter, mANUALParameter, pROJETOParameter);
        }
    }
}
