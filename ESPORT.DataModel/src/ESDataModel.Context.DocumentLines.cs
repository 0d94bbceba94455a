/*
 * Exposes two database stored procedures as methods on the Entity Framework 6 context, each
 * sending a long set of column values to the procedure and returning its result set. Each method
 * first turns every nullable or reference argument into a named ObjectParameter, choosing a typed
 * null when no value is given. It then passes all of them, plus one caller-built ObjectParameter,
 * to ObjectContext.ExecuteFunction under the procedure's name. The two methods share no state
 * beyond the context itself, and nothing in this code requires calling one before the other.
 */
namespace ESPORT.DataModel
{

    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;

    public partial class ESDataModel : DbContext
    {
        #region Stored Procedures


        /// <summary>
        /// Runs spo_insertDocumentoDetalhe with 33 converted inputs and returns its rows typed as
        /// spo_insertDocumentoDetalhe_Result. The last argument, cDE_ID, is not wrapped but passed
        /// through as the caller built it. If the procedure sets it as an output, its Value is
        /// filled only after the returned result has been read to the end, as Entity Framework does
        /// for output parameters. The method is virtual, so a subclass can replace the call.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_insertDocumentoDetalhe_Result> spo_insertDocumentoDetalhe(Nullable<int> cDE_EMPID, string cDE_CENTRO, string cDE_CODTD, Nullable<int> cDE_NUMERO, Nullable<int> cDE_NORDEM, Nullable<System.Guid> cDE_INSID, string cDE_DESCRICAO, string cDE_DESCRICAO2, Nullable<decimal> cDE_QUANT, Nullable<decimal> cDE_PUNIT, Nullable<int> cDE_DESCOD, Nullable<decimal> cDE_DESPERC, Nullable<int> cDE_DESFAMCOD, Nullable<decimal> cDE_DESFAMPERC, Nullable<int> cDE_DESPROCOD, Nullable<decimal> cDE_DESPROPERC, Nullable<decimal> cDE_VALORDESCONTO, Nullable<int> cDE_DESQTCOD, Nullable<decimal> cDE_DESQTPERC, Nullable<decimal> cDE_VALORDESCQUANT, Nullable<decimal> cDE_VALORMULTA, Nullable<int> cDE_CODTI, Nullable<decimal> cDE_PERCIVA, string cDE_OBS, Nullable<bool> cDE_STATUSESTORNO, Nullable<int> cDE_ESTEMPID, string cDE_ESTCENTRO, string cDE_ESTCODTD, Nullable<int> cDE_ESTNUMERO, Nullable<System.Guid> cDE_CDEID, Nullable<int> cDE_NSESSOES, Nullable<bool> cDE_E13, Nullable<int> cDE_RESERVEIDRP, ObjectParameter cDE_ID)
        {
            // Every input follows this pattern. A value becomes a parameter carrying it, so
            // cDE_EMPID = 5 sends CDE_EMPID = 5. A null becomes a parameter with only a declared
            // CLR type, which is sent as a database NULL. The type is still needed so the
            // parameter can be matched to the procedure's int parameter.
            var cDE_EMPIDParameter = cDE_EMPID.HasValue ?
                new ObjectParameter("CDE_EMPID", cDE_EMPID) :
                new ObjectParameter("CDE_EMPID", typeof(int));

            // String inputs are tested only against null. An empty string "" is therefore sent as
            // an empty value, not as NULL, and no trimming or length check happens here.
            var cDE_CENTROParameter = cDE_CENTRO != null ?
                new ObjectParameter("CDE_CENTRO", cDE_CENTRO) :
                new ObjectParameter("CDE_CENTRO", typeof(string));

            var cDE_CODTDParameter = cDE_CODTD != null ?
                new ObjectParameter("CDE_CODTD", cDE_CODTD) :
                new ObjectParameter("CDE_CODTD", typeof(string));

            var cDE_NUMEROParameter = cDE_NUMERO.HasValue ?
                new ObjectParameter("CDE_NUMERO", cDE_NUMERO) :
                new ObjectParameter("CDE_NUMERO", typeof(int));

            var cDE_NORDEMParameter = cDE_NORDEM.HasValue ?
                new ObjectParameter("CDE_NORDEM", cDE_NORDEM) :
                new ObjectParameter("CDE_NORDEM", typeof(int));

            // Guid inputs use the same rule: a missing value becomes a NULL typed as System.Guid
            // rather than Guid.Empty.
            var cDE_INSIDParameter = cDE_INSID.HasValue ?
                new ObjectParameter("CDE_INSID", cDE_INSID) :
                new ObjectParameter("CDE_INSID", typeof(System.Guid));

            var cDE_DESCRICAOParameter = cDE_DESCRICAO != null ?
                new ObjectParameter("CDE_DESCRICAO", cDE_DESCRICAO) :
                new ObjectParameter("CDE_DESCRICAO", typeof(string));

            var cDE_DESCRICAO2Parameter = cDE_DESCRICAO2 != null ?
                new ObjectParameter("CDE_DESCRICAO2", cDE_DESCRICAO2) :
                new ObjectParameter("CDE_DESCRICAO2", typeof(string));

            // Decimal quantities and prices pass through unchanged. No rounding, sign check or
            // range check is done in this method.
            var cDE_QUANTParameter = cDE_QUANT.HasValue ?
                new ObjectParameter("CDE_QUANT", cDE_QUANT) :
                new ObjectParameter("CDE_QUANT", typeof(decimal));

            var cDE_PUNITParameter = cDE_PUNIT.HasValue ?
                new ObjectParameter("CDE_PUNIT", cDE_PUNIT) :
                new ObjectParameter("CDE_PUNIT", typeof(decimal));

            // Code and percentage pairs such as DESCOD/DESPERC are wrapped independently. The
            // method does not require both or neither to be set, so one may go as NULL while the
            // other carries a value.
            var cDE_DESCODParameter = cDE_DESCOD.HasValue ?
                new ObjectParameter("CDE_DESCOD", cDE_DESCOD) :
                new ObjectParameter("CDE_DESCOD", typeof(int));

            var cDE_DESPERCParameter = cDE_DESPERC.HasValue ?
                new ObjectParameter("CDE_DESPERC", cDE_DESPERC) :
                new ObjectParameter("CDE_DESPERC", typeof(decimal));

            var cDE_DESFAMCODParameter = cDE_DESFAMCOD.HasValue ?
                new ObjectParameter("CDE_DESFAMCOD", cDE_DESFAMCOD) :
                new ObjectParameter("CDE_DESFAMCOD", typeof(int));

            var cDE_DESFAMPERCParameter = cDE_DESFAMPERC.HasValue ?
                new ObjectParameter("CDE_DESFAMPERC", cDE_DESFAMPERC) :
                new ObjectParameter("CDE_DESFAMPERC", typeof(decimal));

            var cDE_DESPROCODParameter = cDE_DESPROCOD.HasValue ?
                new ObjectParameter("CDE_DESPROCOD", cDE_DESPROCOD) :
                new ObjectParameter("CDE_DESPROCOD", typeof(int));

            var cDE_DESPROPERCParameter = cDE_DESPROPERC.HasValue ?
                new ObjectParameter("CDE_DESPROPERC", cDE_DESPROPERC) :
                new ObjectParameter("CDE_DESPROPERC", typeof(decimal));

            var cDE_VALORDESCONTOParameter = cDE_VALORDESCONTO.HasValue ?
                new ObjectParameter("CDE_VALORDESCONTO", cDE_VALORDESCONTO) :
                new ObjectParameter("CDE_VALORDESCONTO", typeof(decimal));

            var cDE_DESQTCODParameter = cDE_DESQTCOD.HasValue ?
                new ObjectParameter("CDE_DESQTCOD", cDE_DESQTCOD) :
                new ObjectParameter("CDE_DESQTCOD", typeof(int));

            var cDE_DESQTPERCParameter = cDE_DESQTPERC.HasValue ?
                new ObjectParameter("CDE_DESQTPERC", cDE_DESQTPERC) :
                new ObjectParameter("CDE_DESQTPERC", typeof(decimal));

            var cDE_VALORDESCQUANTParameter = cDE_VALORDESCQUANT.HasValue ?
                new ObjectParameter("CDE_VALORDESCQUANT", cDE_VALORDESCQUANT) :
                new ObjectParameter("CDE_VALORDESCQUANT", typeof(decimal));

            var cDE_VALORMULTAParameter = cDE_VALORMULTA.HasValue ?
                new ObjectParameter("CDE_VALORMULTA", cDE_VALORMULTA) :
                new ObjectParameter("CDE_VALORMULTA", typeof(decimal));

            var cDE_CODTIParameter = cDE_CODTI.HasValue ?
                new ObjectParameter("CDE_CODTI", cDE_CODTI) :
                new ObjectParameter("CDE_CODTI", typeof(int));

            var cDE_PERCIVAParameter = cDE_PERCIVA.HasValue ?
                new ObjectParameter("CDE_PERCIVA", cDE_PERCIVA) :
                new ObjectParameter("CDE_PERCIVA", typeof(decimal));

            var cDE_OBSParameter = cDE_OBS != null ?
                new ObjectParameter("CDE_OBS", cDE_OBS) :
                new ObjectParameter("CDE_OBS", typeof(string));

            // For the bool inputs only a missing value becomes NULL. false has a value and is sent
            // as false.
            var cDE_STATUSESTORNOParameter = cDE_STATUSESTORNO.HasValue ?
                new ObjectParameter("CDE_STATUSESTORNO", cDE_STATUSESTORNO) :
                new ObjectParameter("CDE_STATUSESTORNO", typeof(bool));

            var cDE_ESTEMPIDParameter = cDE_ESTEMPID.HasValue ?
                new ObjectParameter("CDE_ESTEMPID", cDE_ESTEMPID) :
                new ObjectParameter("CDE_ESTEMPID", typeof(int));

            var cDE_ESTCENTROParameter = cDE_ESTCENTRO != null ?
                new ObjectParameter("CDE_ESTCENTRO", cDE_ESTCENTRO) :
                new ObjectParameter("CDE_ESTCENTRO", typeof(string));

            var cDE_ESTCODTDParameter = cDE_ESTCODTD != null ?
                new ObjectParameter("CDE_ESTCODTD", cDE_ESTCODTD) :
                new ObjectParameter("CDE_ESTCODTD", typeof(string));

            var cDE_ESTNUMEROParameter = cDE_ESTNUMERO.HasValue ?
                new ObjectParameter("CDE_ESTNUMERO", cDE_ESTNUMERO) :
                new ObjectParameter("CDE_ESTNUMERO", typeof(int));

            // CDE_CDEID is a separate input from the caller-supplied cDE_ID parameter. The two are
            // never combined here, and each keeps its own name.
            var cDE_CDEIDParameter = cDE_CDEID.HasValue ?
                new ObjectParameter("CDE_CDEID", cDE_CDEID) :
                new ObjectParameter("CDE_CDEID", typeof(System.Guid));

            var cDE_NSESSOESParameter = cDE_NSESSOES.HasValue ?
                new ObjectParameter("CDE_NSESSOES", cDE_NSESSOES) :
                new ObjectParameter("CDE_NSESSOES", typeof(int));

            var cDE_E13Parameter = cDE_E13.HasValue ?
                new ObjectParameter("CDE_E13", cDE_E13) :
                new ObjectParameter("CDE_E13", typeof(bool));

            var cDE_RESERVEIDRPParameter = cDE_RESERVEIDRP.HasValue ?
                new ObjectParameter("CDE_RESERVEIDRP", cDE_RESERVEIDRP) :
                new ObjectParameter("CDE_RESERVEIDRP", typeof(int));

            // DbContext does not expose ExecuteFunction directly, so the call goes through the
            // ObjectContext reached via IObjectContextAdapter. The string
            // "spo_insertDocumentoDetalhe" and each parameter name must match the function import
            // in the model, or the call fails at run time. The returned ObjectResult can be
            // enumerated only once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertDocumentoDetalhe_Result>("spo_insertDocumentoDetalhe", cDE_EMPIDParameter, cDE_CENTROParameter, cDE_CODTDParameter, cDE_NUMEROParameter, cDE_NORDEMParameter, cDE_INSIDParameter, cDE_DESCRICAOParameter, cDE_DESCRICAO2Parameter, cDE_QUANTParameter, cDE_PUNITParameter, cDE_DESCODParameter, cDE_DESPERCParameter, cDE_DESFAMCODParameter, cDE_DESFAMPERCParameter, cDE_DESPROCODParameter, cDE_DESPROPERCParameter, cDE_VALORDESCONTOParameter, cDE_DESQTCODParameter, cDE_DESQTPERCParameter, cDE_VALORDESCQUANTParameter, cDE_VALORMULTAParameter, cDE_CODTIParameter, cDE_PERCIVAParameter, cDE_OBSParameter, cDE_STATUSESTORNOParameter, cDE_ESTEMPIDParameter, cDE_ESTCENTROParameter, cDE_ESTCODTDParameter, cDE_ESTNUMEROParameter, cDE_CDEIDParameter, cDE_NSESSOESParameter, cDE_E13Parameter, cDE_RESERVEIDRPParameter, cDE_ID);
        }

        /// <summary>
        /// Runs spo_insertDocumentoDetalheJustificacao with 23 converted inputs and returns its
        /// rows typed as spo_insertDocumentoDetalheJustificacao_Result. jUS_ID is passed through as
        /// the caller built it, so any output value it receives is readable only after the result
        /// has been fully read. Like the first method, it is virtual.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_insertDocumentoDetalheJustificacao_Result> spo_insertDocumentoDetalheJustificacao(Nullable<System.Guid> jUS_CDEID, Nullable<System.DateTime> jUS_DTINICIO, Nullable<System.DateTime> jUS_DTTERMINO, string jUS_ANOMES, string jUS_ANOMESDIF, Nullable<decimal> jUS_QUANT, Nullable<decimal> jUS_PUNIT, Nullable<int> jUS_DESCOD, Nullable<decimal> jUS_DESPERC, Nullable<int> jUS_DESFAMCOD, Nullable<decimal> jUS_DESFAMPERC, Nullable<int> jUS_DESPROCOD, Nullable<decimal> jUS_DESPROPERC, Nullable<decimal> jUS_VALORDESCONTO, Nullable<int> jUS_DESQTCOD, Nullable<decimal> jUS_DESQTPERC, Nullable<decimal> jUS_VALORDESCQUANT, Nullable<decimal> jUS_VALORMULTA, Nullable<int> jUS_CODTI, Nullable<decimal> jUS_PERCIVA, string tAX_UNIDMED, Nullable<System.Guid> iNS_ID, string cDE_CODTD, ObjectParameter jUS_ID)
        {
            // JUS_CDEID follows the same null-to-typed-parameter rule as the Guid inputs of the
            // first method.
            var jUS_CDEIDParameter = jUS_CDEID.HasValue ?
                new ObjectParameter("JUS_CDEID", jUS_CDEID) :
                new ObjectParameter("JUS_CDEID", typeof(System.Guid));

            // A null start or end date becomes a NULL typed as System.DateTime. The method does
            // not check that the start is before the end, and it does not change the DateTime
            // kind.
            var jUS_DTINICIOParameter = jUS_DTINICIO.HasValue ?
                new ObjectParameter("JUS_DTINICIO", jUS_DTINICIO) :
                new ObjectParameter("JUS_DTINICIO", typeof(System.DateTime));

            var jUS_DTTERMINOParameter = jUS_DTTERMINO.HasValue ?
                new ObjectParameter("JUS_DTTERMINO", jUS_DTTERMINO) :
                new ObjectParameter("JUS_DTTERMINO", typeof(System.DateTime));

            // JUS_ANOMES and JUS_ANOMESDIF are sent exactly as given. Any format the procedure
            // expects must already be applied by the caller, because an empty or malformed string
            // reaches the database unchanged.
            var jUS_ANOMESParameter = jUS_ANOMES != null ?
                new ObjectParameter("JUS_ANOMES", jUS_ANOMES) :
                new ObjectParameter("JUS_ANOMES", typeof(string));

            var jUS_ANOMESDIFParameter = jUS_ANOMESDIF != null ?
                new ObjectParameter("JUS_ANOMESDIF", jUS_ANOMESDIF) :
                new ObjectParameter("JUS_ANOMESDIF", typeof(string));

            // The quantity, price, discount and tax inputs below repeat the set taken by the first
            // method under the JUS_ prefix. Each is wrapped on its own, with the same rule that
            // only a missing value becomes NULL.
            var jUS_QUANTParameter = jUS_QUANT.HasValue ?
                new ObjectParameter("JUS_QUANT", jUS_QUANT) :
                new ObjectParameter("JUS_QUANT", typeof(decimal));

            var jUS_PUNITParameter = jUS_PUNIT.HasValue ?
                new ObjectParameter("JUS_PUNIT", jUS_PUNIT) :
                new ObjectParameter("JUS_PUNIT", typeof(decimal));

            var jUS_DESCODParameter = jUS_DESCOD.HasValue ?
                new ObjectParameter("JUS_DESCOD", jUS_DESCOD) :
                new ObjectParameter("JUS_DESCOD", typeof(int));

            var jUS_DESPERCParameter = jUS_DESPERC.HasValue ?
                new ObjectParameter("JUS_DESPERC", jUS_DESPERC) :
                new ObjectParameter("JUS_DESPERC", typeof(decimal));

            var jUS_DESFAMCODParameter = jUS_DESFAMCOD.HasValue ?
                new ObjectParameter("JUS_DESFAMCOD", jUS_DESFAMCOD) :
                new ObjectParameter("JUS_DESFAMCOD", typeof(int));

            var jUS_DESFAMPERCParameter = jUS_DESFAMPERC.HasValue ?
                new ObjectParameter("JUS_DESFAMPERC", jUS_DESFAMPERC) :
                new ObjectParameter("JUS_DESFAMPERC", typeof(decimal));

            var jUS_DESPROCODParameter = jUS_DESPROCOD.HasValue ?
                new ObjectParameter("JUS_DESPROCOD", jUS_DESPROCOD) :
                new ObjectParameter("JUS_DESPROCOD", typeof(int));

            var jUS_DESPROPERCParameter = jUS_DESPROPERC.HasValue ?
                new ObjectParameter("JUS_DESPROPERC", jUS_DESPROPERC) :
                new ObjectParameter("JUS_DESPROPERC", typeof(decimal));

            var jUS_VALORDESCONTOParameter = jUS_VALORDESCONTO.HasValue ?
                new ObjectParameter("JUS_VALORDESCONTO", jUS_VALORDESCONTO) :
                new ObjectParameter("JUS_VALORDESCONTO", typeof(decimal));

            var jUS_DESQTCODParameter = jUS_DESQTCOD.HasValue ?
                new ObjectParameter("JUS_DESQTCOD", jUS_DESQTCOD) :
                new ObjectParameter("JUS_DESQTCOD", typeof(int));

            var jUS_DESQTPERCParameter = jUS_DESQTPERC.HasValue ?
                new ObjectParameter("JUS_DESQTPERC", jUS_DESQTPERC) :
                new ObjectParameter("JUS_DESQTPERC", typeof(decimal));

            var jUS_VALORDESCQUANTParameter = jUS_VALORDESCQUANT.HasValue ?
                new ObjectParameter("JUS_VALORDESCQUANT", jUS_VALORDESCQUANT) :
                new ObjectParameter("JUS_VALORDESCQUANT", typeof(decimal));

            var jUS_VALORMULTAParameter = jUS_VALORMULTA.HasValue ?
                new ObjectParameter("JUS_VALORMULTA", jUS_VALORMULTA) :
                new ObjectParameter("JUS_VALORMULTA", typeof(decimal));

            var jUS_CODTIParameter = jUS_CODTI.HasValue ?
                new ObjectParameter("JUS_CODTI", jUS_CODTI) :
                new ObjectParameter("JUS_CODTI", typeof(int));

            var jUS_PERCIVAParameter = jUS_PERCIVA.HasValue ?
                new ObjectParameter("JUS_PERCIVA", jUS_PERCIVA) :
                new ObjectParameter("JUS_PERCIVA", typeof(decimal));

            // TAX_UNIDMED and INS_ID keep their own prefixes as parameter names instead of JUS_.
            // The names given here must match the function import exactly, so renaming either side
            // breaks the call.
            var tAX_UNIDMEDParameter = tAX_UNIDMED != null ?
                new ObjectParameter("TAX_UNIDMED", tAX_UNIDMED) :
                new ObjectParameter("TAX_UNIDMED", typeof(string));

            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));

            // CDE_CODTD has the same name as an input of the first method but is built fresh for
            // this call. Nothing carries it over from an earlier call to
            // spo_insertDocumentoDetalhe.
            var cDE_CODTDParameter = cDE_CODTD != null ?
                new ObjectParameter("CDE_CODTD", cDE_CODTD) :
                new ObjectParameter("CDE_CODTD", typeof(string));

            // The procedure runs through the same ObjectContext path as the first method. The
            // argument order here follows the method signature, with jUS_ID last. The returned
            // result must be enumerated before jUS_ID can hold any value the procedure wrote.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertDocumentoDetalheJustificacao_Result>("spo_insertDocumentoDetalheJustificacao", jUS_CDEIDParameter, jUS_DTINICIOParameter, jUS_DTTERMINOParameter, jUS_ANOMESParameter, jUS_ANOMESDIFParameter, jUS_QUANTParameter, jUS_PUNITParameter, jUS_DESCODParameter, jUS_DESPERCParameter, jUS_DESFAMCODParameter, jUS_DESFAMPERCParameter, jUS_DESPROCODParameter, jUS_DESPROPERCParameter, jUS_VALORDESCONTOParameter, jUS_DESQTCODParameter, jUS_DESQTPERCParameter, jUS_VALORDESCQUANTParameter, jUS_VALORMULTAParameter, jUS_CODTIParameter, jUS_PERCIVAParameter, tAX_UNIDMEDParameter, iNS_IDParameter, cDE_CODTDParameter, jUS_ID);
        }

        #endregion
    }
}
