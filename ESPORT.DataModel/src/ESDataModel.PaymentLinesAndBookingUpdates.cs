/*
 * Calls six database stored procedures through this Entity Framework 6 context, one method per
 * procedure: one inserts a payment-method document line, one inserts a movement row, two update
 * bookings, and two read rows back. Each method wraps its nullable arguments in ObjectParameter
 * instances and hands them to the underlying ObjectContext's ExecuteFunction under the procedure's
 * name. A missing argument is not left out: it becomes a parameter that carries only its CLR type,
 * which reaches the procedure as a typed database NULL. The methods share no state beyond the
 * context and can be called in any order; they do no validation of their own and leave every rule
 * to the procedures.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Validation;
using ESPORT.Enums;
using Shared.Utils.Extensions;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using Shared.Utils.Utilities;

namespace ESPORT.DataModel
{
    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Uses the non-generic ExecuteFunction, which returns the number of rows affected rather
        /// than a result set. mPAG_ID is passed through unwrapped, so the caller builds it and
        /// reads its Value after the call returns to get what the procedure wrote to it.
        /// </summary>
        public virtual int spo_insertDocumentoMPagamento(Nullable<System.Guid> idUser, Nullable<int> mPAG_EMPID, string mPAG_CENTRO, string mPAG_CODTD, Nullable<int> mPAG_NUMERO, Nullable<int> mPAG_MPID, string mPAG_SIGLA, Nullable<decimal> mPAG_VALOR, string mPAG_MPNUMERO, string mPAG_ENTIDADE, Nullable<int> mPAG_SDDNEMISSAO, Nullable<System.DateTime> mPAG_DATA, ObjectParameter mPAG_ID)
        {
            // Every argument goes through the same choice: with a value, the parameter is built
            // from the value; without one, it is built from the type alone and has a null Value.
            // For example, idUser = null yields an "IdUser" parameter of type Guid with no value,
            // so the procedure sees NULL instead of the call failing for lack of a type.
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(System.Guid));

            var mPAG_EMPIDParameter = mPAG_EMPID.HasValue ?
                new ObjectParameter("MPAG_EMPID", mPAG_EMPID) :
                new ObjectParameter("MPAG_EMPID", typeof(int));

            // Reference-type strings are tested with != null instead of HasValue, so only null
            // becomes NULL. An empty or whitespace string still counts as a value and is passed
            // through unchanged.
            var mPAG_CENTROParameter = mPAG_CENTRO != null ?
                new ObjectParameter("MPAG_CENTRO", mPAG_CENTRO) :
                new ObjectParameter("MPAG_CENTRO", typeof(string));

            var mPAG_CODTDParameter = mPAG_CODTD != null ?
                new ObjectParameter("MPAG_CODTD", mPAG_CODTD) :
                new ObjectParameter("MPAG_CODTD", typeof(string));

            var mPAG_NUMEROParameter = mPAG_NUMERO.HasValue ?
                new ObjectParameter("MPAG_NUMERO", mPAG_NUMERO) :
                new ObjectParameter("MPAG_NUMERO", typeof(int));

            var mPAG_MPIDParameter = mPAG_MPID.HasValue ?
                new ObjectParameter("MPAG_MPID", mPAG_MPID) :
                new ObjectParameter("MPAG_MPID", typeof(int));

            var mPAG_SIGLAParameter = mPAG_SIGLA != null ?
                new ObjectParameter("MPAG_SIGLA", mPAG_SIGLA) :
                new ObjectParameter("MPAG_SIGLA", typeof(string));

            // A decimal amount is passed as given, with no rounding or sign check here. So 12.50m
            // arrives as 12.50, and a negative amount reaches the procedure just as it was
            // supplied.
            var mPAG_VALORParameter = mPAG_VALOR.HasValue ?
                new ObjectParameter("MPAG_VALOR", mPAG_VALOR) :
                new ObjectParameter("MPAG_VALOR", typeof(decimal));

            var mPAG_MPNUMEROParameter = mPAG_MPNUMERO != null ?
                new ObjectParameter("MPAG_MPNUMERO", mPAG_MPNUMERO) :
                new ObjectParameter("MPAG_MPNUMERO", typeof(string));

            var mPAG_ENTIDADEParameter = mPAG_ENTIDADE != null ?
                new ObjectParameter("MPAG_ENTIDADE", mPAG_ENTIDADE) :
                new ObjectParameter("MPAG_ENTIDADE", typeof(string));

            var mPAG_SDDNEMISSAOParameter = mPAG_SDDNEMISSAO.HasValue ?
                new ObjectParameter("MPAG_SDDNEMISSAO", mPAG_SDDNEMISSAO) :
                new ObjectParameter("MPAG_SDDNEMISSAO", typeof(int));

            // The full DateTime value, time of day included, is forwarded unchanged. Any
            // truncation to a date happens only if the procedure's own parameter type does it.
            var mPAG_DATAParameter = mPAG_DATA.HasValue ?
                new ObjectParameter("MPAG_DATA", mPAG_DATA) :
                new ObjectParameter("MPAG_DATA", typeof(System.DateTime));

            // The first argument must match the function import's name in the model. The
            // caller-owned mPAG_ID goes last, after the twelve wrapped inputs.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_insertDocumentoMPagamento", idUserParameter, mPAG_EMPIDParameter, mPAG_CENTROParameter, mPAG_CODTDParameter, mPAG_NUMEROParameter, mPAG_MPIDParameter, mPAG_SIGLAParameter, mPAG_VALORParameter, mPAG_MPNUMEROParameter, mPAG_ENTIDADEParameter, mPAG_SDDNEMISSAOParameter, mPAG_DATAParameter, mPAG_ID);
        }

        /// <summary>
        /// Runs the movement insert and reads its single-column result as nullable Guids. A row
        /// whose value is NULL comes back as null rather than throwing. The caller decides how many
        /// rows to read from the returned ObjectResult.
        /// </summary>
        public virtual ObjectResult<Nullable<System.Guid>> spo_insertULMovimento(Nullable<System.Guid> uL_INDID, Nullable<System.Guid> uL_ENTID, Nullable<System.DateTime> uL_DATA, Nullable<bool> uL_MANUAL, Nullable<int> uL_TIPO, string uL_DESCRICAO, Nullable<decimal> uL_VALOR, Nullable<System.Guid> uL_INSID, Nullable<System.Guid> uL_MOVID, Nullable<System.Guid> uL_MPAGID, Nullable<System.Guid> uL_CDEID, Nullable<System.Guid> iDUSER, Nullable<bool> uL_ABATE, Nullable<bool> uL_ACTUALIZAINS, Nullable<System.Guid> uL_HOMID)
        {
            // The identifiers here are Guids, so a missing one becomes a typed Guid NULL through
            // the same HasValue branch used for every other argument.
            var uL_INDIDParameter = uL_INDID.HasValue ?
                new ObjectParameter("UL_INDID", uL_INDID) :
                new ObjectParameter("UL_INDID", typeof(System.Guid));

            var uL_ENTIDParameter = uL_ENTID.HasValue ?
                new ObjectParameter("UL_ENTID", uL_ENTID) :
                new ObjectParameter("UL_ENTID", typeof(System.Guid));

            var uL_DATAParameter = uL_DATA.HasValue ?
                new ObjectParameter("UL_DATA", uL_DATA) :
                new ObjectParameter("UL_DATA", typeof(System.DateTime));

            var uL_MANUALParameter = uL_MANUAL.HasValue ?
                new ObjectParameter("UL_MANUAL", uL_MANUAL) :
                new ObjectParameter("UL_MANUAL", typeof(bool));

            var uL_TIPOParameter = uL_TIPO.HasValue ?
                new ObjectParameter("UL_TIPO", uL_TIPO) :
                new ObjectParameter("UL_TIPO", typeof(int));

            // The description follows the string rule: null becomes NULL, and any other string,
            // empty included, is sent unchanged.
            var uL_DESCRICAOParameter = uL_DESCRICAO != null ?
                new ObjectParameter("UL_DESCRICAO", uL_DESCRICAO) :
                new ObjectParameter("UL_DESCRICAO", typeof(string));

            var uL_VALORParameter = uL_VALOR.HasValue ?
                new ObjectParameter("UL_VALOR", uL_VALOR) :
                new ObjectParameter("UL_VALOR", typeof(decimal));

            var uL_INSIDParameter = uL_INSID.HasValue ?
                new ObjectParameter("UL_INSID", uL_INSID) :
                new ObjectParameter("UL_INSID", typeof(System.Guid));

            var uL_MOVIDParameter = uL_MOVID.HasValue ?
                new ObjectParameter("UL_MOVID", uL_MOVID) :
                new ObjectParameter("UL_MOVID", typeof(System.Guid));

            var uL_MPAGIDParameter = uL_MPAGID.HasValue ?
                new ObjectParameter("UL_MPAGID", uL_MPAGID) :
                new ObjectParameter("UL_MPAGID", typeof(System.Guid));

            var uL_CDEIDParameter = uL_CDEID.HasValue ?
                new ObjectParameter("UL_CDEID", uL_CDEID) :
                new ObjectParameter("UL_CDEID", typeof(System.Guid));

            // Parameter names follow each procedure's own declaration, so the same user argument
            // is named "IDUSER" here but "IdUser" in the payment-document insert. Each name must
            // be kept as its procedure declares it.
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));

            // The two bool flags are tri-state on the wire: true, false, or NULL when the caller
            // passes null. Any default the procedure applies to NULL is separate from false.
            var uL_ABATEParameter = uL_ABATE.HasValue ?
                new ObjectParameter("UL_ABATE", uL_ABATE) :
                new ObjectParameter("UL_ABATE", typeof(bool));

            var uL_ACTUALIZAINSParameter = uL_ACTUALIZAINS.HasValue ?
                new ObjectParameter("UL_ACTUALIZAINS", uL_ACTUALIZAINS) :
                new ObjectParameter("UL_ACTUALIZAINS", typeof(bool));

            var uL_HOMIDParameter = uL_HOMID.HasValue ?
                new ObjectParameter("UL_HOMID", uL_HOMID) :
                new ObjectParameter("UL_HOMID", typeof(System.Guid));

            // The generic overload maps each row's single column to Nullable<Guid>. The returned
            // ObjectResult reads its rows from the database as it is enumerated, so it can be
            // enumerated only once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<System.Guid>>("spo_insertULMovimento", uL_INDIDParameter, uL_ENTIDParameter, uL_DATAParameter, uL_MANUALParameter, uL_TIPOParameter, uL_DESCRICAOParameter, uL_VALORParameter, uL_INSIDParameter, uL_MOVIDParameter, uL_MPAGIDParameter, uL_CDEIDParameter, iDUSERParameter, uL_ABATEParameter, uL_ACTUALIZAINSParameter, uL_HOMIDParameter);
        }
    
        /// <summary>
        /// Sends twenty-one arguments to the booking update and maps the rows it returns to
        /// spo_MAR_updateMarcacaoRecintos_Result. Nothing here checks that the arguments agree with
        /// each other, such as the start date falling before the end date. Every such rule is left
        /// to the procedure.
        /// </summary>
        public virtual ObjectResult<spo_MAR_updateMarcacaoRecintos_Result> spo_MAR_updateMarcacaoRecintos(Nullable<System.Guid> hOM_ID, Nullable<System.Guid> hOD_ID, Nullable<System.Guid> hOM_INSID, Nullable<int> tIPO, Nullable<bool> eSTADO, Nullable<bool> sTATUS, Nullable<System.Guid> tECNICO, Nullable<System.Guid> rECINTO, Nullable<System.DateTime> dATA_INI, Nullable<System.DateTime> dATA_FIM, string oBSERVACOES, string fREQUENCIAS, Nullable<int> mASCULINOS, Nullable<int> fEMININOS, Nullable<System.Guid> hOD_DOCCDEID, string hOD_DOCCENTRO, string hOD_DOCCODTD, Nullable<int> hOD_DOCEMPID, Nullable<int> hOD_DOCNUMERO, Nullable<bool> eMITE_ABATIMENTO, Nullable<System.Guid> iDUSER)
        {
            // The booking header and detail ids are both optional at this layer. Passing null for
            // either sends NULL, and the procedure decides what a missing id means.
            var hOM_IDParameter = hOM_ID.HasValue ?
                new ObjectParameter("HOM_ID", hOM_ID) :
                new ObjectParameter("HOM_ID", typeof(System.Guid));
    
            var hOD_IDParameter = hOD_ID.HasValue ?
                new ObjectParameter("HOD_ID", hOD_ID) :
                new ObjectParameter("HOD_ID", typeof(System.Guid));
    
            var hOM_INSIDParameter = hOM_INSID.HasValue ?
                new ObjectParameter("HOM_INSID", hOM_INSID) :
                new ObjectParameter("HOM_INSID", typeof(System.Guid));
    
            var tIPOParameter = tIPO.HasValue ?
                new ObjectParameter("TIPO", tIPO) :
                new ObjectParameter("TIPO", typeof(int));
    
            var eSTADOParameter = eSTADO.HasValue ?
                new ObjectParameter("ESTADO", eSTADO) :
                new ObjectParameter("ESTADO", typeof(bool));
    
            var sTATUSParameter = sTATUS.HasValue ?
                new ObjectParameter("STATUS", sTATUS) :
                new ObjectParameter("STATUS", typeof(bool));
    
            var tECNICOParameter = tECNICO.HasValue ?
                new ObjectParameter("TECNICO", tECNICO) :
                new ObjectParameter("TECNICO", typeof(System.Guid));
    
            var rECINTOParameter = rECINTO.HasValue ?
                new ObjectParameter("RECINTO", rECINTO) :
                new ObjectParameter("RECINTO", typeof(System.Guid));
    
            // The start and end values are wrapped independently. One can be NULL while the other
            // has a value, and no ordering between them is enforced in C#.
            var dATA_INIParameter = dATA_INI.HasValue ?
                new ObjectParameter("DATA_INI", dATA_INI) :
                new ObjectParameter("DATA_INI", typeof(System.DateTime));
    
            var dATA_FIMParameter = dATA_FIM.HasValue ?
                new ObjectParameter("DATA_FIM", dATA_FIM) :
                new ObjectParameter("DATA_FIM", typeof(System.DateTime));
    
            var oBSERVACOESParameter = oBSERVACOES != null ?
                new ObjectParameter("OBSERVACOES", oBSERVACOES) :
                new ObjectParameter("OBSERVACOES", typeof(string));
    
            var fREQUENCIASParameter = fREQUENCIAS != null ?
                new ObjectParameter("FREQUENCIAS", fREQUENCIAS) :
                new ObjectParameter("FREQUENCIAS", typeof(string));
    
            var mASCULINOSParameter = mASCULINOS.HasValue ?
                new ObjectParameter("MASCULINOS", mASCULINOS) :
                new ObjectParameter("MASCULINOS", typeof(int));
    
            var fEMININOSParameter = fEMININOS.HasValue ?
                new ObjectParameter("FEMININOS", fEMININOS) :
                new ObjectParameter("FEMININOS", typeof(int));
    
            // This group of five arguments describes a linked document: a Guid, two strings and
            // two ints. Each follows the type rule of its own kind, so a partly filled group
            // reaches the procedure with NULLs in the missing places.
            var hOD_DOCCDEIDParameter = hOD_DOCCDEID.HasValue ?
                new ObjectParameter("HOD_DOCCDEID", hOD_DOCCDEID) :
                new ObjectParameter("HOD_DOCCDEID", typeof(System.Guid));
    
            var hOD_DOCCENTROParameter = hOD_DOCCENTRO != null ?
                new ObjectParameter("HOD_DOCCENTRO", hOD_DOCCENTRO) :
                new ObjectParameter("HOD_DOCCENTRO", typeof(string));
    
            var hOD_DOCCODTDParameter = hOD_DOCCODTD != null ?
                new ObjectParameter("HOD_DOCCODTD", hOD_DOCCODTD) :
                new ObjectParameter("HOD_DOCCODTD", typeof(string));
    
            var hOD_DOCEMPIDParameter = hOD_DOCEMPID.HasValue ?
                new ObjectParameter("HOD_DOCEMPID", hOD_DOCEMPID) :
                new ObjectParameter("HOD_DOCEMPID", typeof(int));
    
            var hOD_DOCNUMEROParameter = hOD_DOCNUMERO.HasValue ?
                new ObjectParameter("HOD_DOCNUMERO", hOD_DOCNUMERO) :
                new ObjectParameter("HOD_DOCNUMERO", typeof(int));
    
            // The flag is sent as true, false or NULL, using the same three-way choice as the
            // other bool parameters.
            var eMITE_ABATIMENTOParameter = eMITE_ABATIMENTO.HasValue ?
                new ObjectParameter("EMITE_ABATIMENTO", eMITE_ABATIMENTO) :
                new ObjectParameter("EMITE_ABATIMENTO", typeof(bool));
    
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));
    
            // All twenty-one wrapped parameters are passed, in the order the method declares them.
            // Rows are mapped to the result type lazily, as the caller enumerates.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_MAR_updateMarcacaoRecintos_Result>("spo_MAR_updateMarcacaoRecintos", hOM_IDParameter, hOD_IDParameter, hOM_INSIDParameter, tIPOParameter, eSTADOParameter, sTATUSParameter, tECNICOParameter, rECINTOParameter, dATA_INIParameter, dATA_FIMParameter, oBSERVACOESParameter, fREQUENCIASParameter, mASCULINOSParameter, fEMININOSParameter, hOD_DOCCDEIDParameter, hOD_DOCCENTROParameter, hOD_DOCCODTDParameter, hOD_DOCEMPIDParameter, hOD_DOCNUMEROParameter, eMITE_ABATIMENTOParameter, iDUSERParameter);
        }
    
        /// <summary>
        /// Runs a narrower update that takes the detail id but not the header id, fewer fields than
        /// the booking update above, and two extra flags. It returns rows typed as
        /// spo_MAR_updateMarcacaoServicos_Result.
        /// </summary>
        public virtual ObjectResult<spo_MAR_updateMarcacaoServicos_Result> spo_MAR_updateMarcacaoServicos(Nullable<System.Guid> hOD_ID, Nullable<int> tIPO, Nullable<bool> eSTADO, Nullable<bool> sTATUS, Nullable<System.Guid> tECNICO, Nullable<System.Guid> rECINTO, Nullable<System.DateTime> dATA_INI, Nullable<System.DateTime> dATA_FIM, string oBSERVACOES, Nullable<System.Guid> iDUSER, Nullable<bool> aCTUALIZATECNICO, Nullable<bool> aCTUALIZARECINTO)
        {
            var hOD_IDParameter = hOD_ID.HasValue ?
                new ObjectParameter("HOD_ID", hOD_ID) :
                new ObjectParameter("HOD_ID", typeof(System.Guid));
    
            var tIPOParameter = tIPO.HasValue ?
                new ObjectParameter("TIPO", tIPO) :
                new ObjectParameter("TIPO", typeof(int));
    
            var eSTADOParameter = eSTADO.HasValue ?
                new ObjectParameter("ESTADO", eSTADO) :
                new ObjectParameter("ESTADO", typeof(bool));
    
            var sTATUSParameter = sTATUS.HasValue ?
                new ObjectParameter("STATUS", sTATUS) :
                new ObjectParameter("STATUS", typeof(bool));
    
            var tECNICOParameter = tECNICO.HasValue ?
                new ObjectParameter("TECNICO", tECNICO) :
                new ObjectParameter("TECNICO", typeof(System.Guid));
    
            var rECINTOParameter = rECINTO.HasValue ?
                new ObjectParameter("RECINTO", rECINTO) :
                new ObjectParameter("RECINTO", typeof(System.Guid));
    
            var dATA_INIParameter = dATA_INI.HasValue ?
                new ObjectParameter("DATA_INI", dATA_INI) :
                new ObjectParameter("DATA_INI", typeof(System.DateTime));
    
            var dATA_FIMParameter = dATA_FIM.HasValue ?
                new ObjectParameter("DATA_FIM", dATA_FIM) :
                new ObjectParameter("DATA_FIM", typeof(System.DateTime));
    
            var oBSERVACOESParameter = oBSERVACOES != null ?
                new ObjectParameter("OBSERVACOES", oBSERVACOES) :
                new ObjectParameter("OBSERVACOES", typeof(string));
    
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));
    
            // Both update flags follow the bool rule. Leaving one null sends NULL, which the
            // procedure receives as a value distinct from false.
            var aCTUALIZATECNICOParameter = aCTUALIZATECNICO.HasValue ?
                new ObjectParameter("ACTUALIZATECNICO", aCTUALIZATECNICO) :
                new ObjectParameter("ACTUALIZATECNICO", typeof(bool));
    
            var aCTUALIZARECINTOParameter = aCTUALIZARECINTO.HasValue ?
                new ObjectParameter("ACTUALIZARECINTO", aCTUALIZARECINTO) :
                new ObjectParameter("ACTUALIZARECINTO", typeof(bool));
    
            // The twelve parameters are passed in signature order. The two flag parameters come
            // after the user id.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_MAR_updateMarcacaoServicos_Result>("spo_MAR_updateMarcacaoServicos", hOD_IDParameter, tIPOParameter, eSTADOParameter, sTATUSParameter, tECNICOParameter, rECINTOParameter, dATA_INIParameter, dATA_FIMParameter, oBSERVACOESParameter, iDUSERParameter, aCTUALIZATECNICOParameter, aCTUALIZARECINTOParameter);
        }
    
        /// <summary>
        /// Reads payment-method lines by the same four fields the payment-document insert takes:
        /// centre, document type, company id and number. Passing the values used for an insert
        /// selects rows that share that four-part key.
        /// </summary>
        public virtual ObjectResult<spo_selectDocumentoMeiosPagamento_Result> spo_selectDocumentoMeiosPagamento(string mPAG_CENTRO, string mPAG_CODTD, Nullable<int> mPAG_EMPID, Nullable<int> mPAG_NUMERO)
        {
            // Any of the four key parts may be null and is then sent as NULL. How a NULL key part
            // filters rows is decided in the procedure.
            var mPAG_CENTROParameter = mPAG_CENTRO != null ?
                new ObjectParameter("MPAG_CENTRO", mPAG_CENTRO) :
                new ObjectParameter("MPAG_CENTRO", typeof(string));
    
            var mPAG_CODTDParameter = mPAG_CODTD != null ?
                new ObjectParameter("MPAG_CODTD", mPAG_CODTD) :
                new ObjectParameter("MPAG_CODTD", typeof(string));
    
            var mPAG_EMPIDParameter = mPAG_EMPID.HasValue ?
                new ObjectParameter("MPAG_EMPID", mPAG_EMPID) :
                new ObjectParameter("MPAG_EMPID", typeof(int));
    
            var mPAG_NUMEROParameter = mPAG_NUMERO.HasValue ?
                new ObjectParameter("MPAG_NUMERO", mPAG_NUMERO) :
                new ObjectParameter("MPAG_NUMERO", typeof(int));
    
            // The result is streamed from the open query, so it should be enumerated once and then
            // disposed.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectDocumentoMeiosPagamento_Result>("spo_selectDocumentoMeiosPagamento", mPAG_CENTROParameter, mPAG_CODTDParameter, mPAG_EMPIDParameter, mPAG_NUMEROParameter);
        }
    
        /// <summary>
        /// Reads schedule rows for one registration id, one unit string and a date range, mapping
        /// each row to spo_selectInscricaoHorario_Result.
        /// </summary>
        public virtual ObjectResult<spo_selectInscricaoHorario_Result> spo_selectInscricaoHorario(Nullable<System.Guid> iNS_ID, string tAX_UNIDUT, Nullable<System.DateTime> dATAINI, Nullable<System.DateTime> dATAFIM)
        {
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));
    
            var tAX_UNIDUTParameter = tAX_UNIDUT != null ?
                new ObjectParameter("TAX_UNIDUT", tAX_UNIDUT) :
                new ObjectParameter("TAX_UNIDUT", typeof(string));
    
            // Either end of the range may be null and is sent as a typed DateTime NULL. No check
            // here ensures the start is on or before the end.
            var dATAINIParameter = dATAINI.HasValue ?
                new ObjectParameter("DATAINI", dATAINI) :
                new ObjectParameter("DATAINI", typeof(System.DateTime));
    
            var dATAFIMParameter = dATAFIM.HasValue ?
                new ObjectParameter("DATAFIM", dATAFIM) :
                new ObjectParameter("DATAFIM", typeof(System.DateTime));
    
            // The generic ExecuteFunction returns a single-pass ObjectResult. Calling ToList on it
            // once lets the rows be reused.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectInscricaoHorario_Result>("spo_selectInscricaoHorario", iNS_IDParameter, tAX_UNIDUTParameter, dATAINIParameter, dATAFIMParameter);
        }
    }
}
