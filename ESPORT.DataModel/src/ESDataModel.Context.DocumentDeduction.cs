/*
 * Adds to the ESDataModel context a typed wrapper that runs the spo_insertDocumentoAbatimento
 * function import through the underlying ObjectContext. The method turns each nullable argument
 * into a named ObjectParameter, carrying the value when present and only a CLR type when absent.
 * It then hands the whole set, plus the caller-supplied iNS_ID parameter, to ExecuteFunction. Rows
 * come back as a streamed ObjectResult of spo_insertDocumentoAbatimento_Result. iNS_ID is the one
 * parameter the caller creates and keeps a reference to, so any value written into it can be read
 * there afterwards. No state is kept on the context between calls, since each call builds its own
 * parameters.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;

namespace ESPORT.DataModel
{
    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Declared virtual on a partial DbContext, so a derived context or test double can replace
        /// the call. Every argument except iNS_ID may be null, and a null is still sent as a typed
        /// null rather than dropped, so each parameter of the function import is always supplied.
        /// The caller must construct iNS_ID with the expected name and a type; this method passes
        /// it on untouched and never checks it.
        /// </summary>
        public virtual ObjectResult<spo_insertDocumentoAbatimento_Result> spo_insertDocumentoAbatimento(Nullable<System.Guid> iDUSER, Nullable<System.Guid> iND_ID, Nullable<System.Guid> eNT_ID, Nullable<System.Guid> cPR_ID, string pRO_NOME, Nullable<System.Guid> tAX_ID, Nullable<int> tAX_PONTOSINS, Nullable<System.Guid> pRM_ID, string iNS_TIPO, Nullable<System.DateTime> iNS_INICIO, Nullable<System.DateTime> iNS_TERMINO, Nullable<decimal> iNS_PRECO, Nullable<decimal> iNS_QUANT, Nullable<System.Guid> iNS_RESPINDID, Nullable<int> iNS_DESCOD, Nullable<decimal> iNS_DESPERC, Nullable<int> iNS_DESFAMCOD, Nullable<decimal> iNS_DESFAMPERC, Nullable<int> iNS_DESPROCOD1, Nullable<decimal> iNS_DESPROPERC1, Nullable<short> iNS_DESPRONPER1, Nullable<int> iNS_DESPROPON1, Nullable<int> iNS_DESPROCOD2, Nullable<decimal> iNS_DESPROPERC2, Nullable<short> iNS_DESPRONPER2, Nullable<int> iNS_DESPROPON2, Nullable<int> iNS_DESPROCOD3, Nullable<decimal> iNS_DESPROPERC3, Nullable<short> iNS_DESPRONPER3, Nullable<int> iNS_DESPROPON3, Nullable<int> iNS_DESPROCOD4, Nullable<decimal> iNS_DESPROPERC4, Nullable<short> iNS_DESPRONPER4, Nullable<int> iNS_DESPROPON4, Nullable<int> iNS_DESPROCOD5, Nullable<decimal> iNS_DESPROPERC5, Nullable<short> iNS_DESPRONPER5, Nullable<int> iNS_DESPROPON5, Nullable<int> iNS_DESPROCOD6, Nullable<decimal> iNS_DESPROPERC6, Nullable<short> iNS_DESPRONPER6, Nullable<int> iNS_DESPROPON6, Nullable<int> iNS_IVACOD, Nullable<decimal> iNS_IVAPERC, Nullable<int> iNS_MPID, Nullable<short> iNS_SDDEMISSAO, Nullable<System.Guid> iNS_COBRADOR, string tAX_PROTEMP, Nullable<System.Guid> iNS_RESPENTID, Nullable<System.DateTime> iNS_DATAULTDEB, Nullable<System.Guid> iNS_PTINDID, Nullable<int> iNS_TSUSID, Nullable<System.Guid> iNS_SUSID, Nullable<System.Guid> iNS_SUSINSID, Nullable<decimal> iNS_NPERIODOS, Nullable<int> iNS_NPAGAM, Nullable<short> iNS_PAGO, string iNS_OBS, Nullable<bool> pROCESSOAUTOMATICO, Nullable<System.Guid> iNS_INSID, ObjectParameter iNS_ID)
        {
            // Each argument follows the same shape. When a value is present, ObjectParameter(name,
            // value) boxes the Guid, so the parameter's type comes from the value. When it is
            // absent, ObjectParameter(name, typeof(Guid)) gives a parameter whose Value is null
            // but whose type is known, which Entity Framework needs to describe the null to the
            // provider. For example, iDUSER = null yields a parameter named IDUSER with type Guid
            // and a null Value. The quoted name, not the C# argument name, is what ties the value
            // to the function import's parameter, so it must match that declaration exactly.
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));
    
            var iND_IDParameter = iND_ID.HasValue ?
                new ObjectParameter("IND_ID", iND_ID) :
                new ObjectParameter("IND_ID", typeof(System.Guid));
    
            var eNT_IDParameter = eNT_ID.HasValue ?
                new ObjectParameter("ENT_ID", eNT_ID) :
                new ObjectParameter("ENT_ID", typeof(System.Guid));
    
            var cPR_IDParameter = cPR_ID.HasValue ?
                new ObjectParameter("CPR_ID", cPR_ID) :
                new ObjectParameter("CPR_ID", typeof(System.Guid));
    
            // Strings are reference types, so they are tested with != null instead of HasValue.
            // Only null becomes a typed string null; an empty string is not null, so it is passed
            // through as a value rather than converted to a database null.
            var pRO_NOMEParameter = pRO_NOME != null ?
                new ObjectParameter("PRO_NOME", pRO_NOME) :
                new ObjectParameter("PRO_NOME", typeof(string));
    
            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(System.Guid));
    
            // A Nullable<int> that has a value boxes to a plain int, so TAX_PONTOSINS reaches the
            // provider typed as int. The typeof(int) branch keeps that same type for the null
            // case, so both paths describe one parameter type.
            var tAX_PONTOSINSParameter = tAX_PONTOSINS.HasValue ?
                new ObjectParameter("TAX_PONTOSINS", tAX_PONTOSINS) :
                new ObjectParameter("TAX_PONTOSINS", typeof(int));
    
            var pRM_IDParameter = pRM_ID.HasValue ?
                new ObjectParameter("PRM_ID", pRM_ID) :
                new ObjectParameter("PRM_ID", typeof(System.Guid));
    
            var iNS_TIPOParameter = iNS_TIPO != null ?
                new ObjectParameter("INS_TIPO", iNS_TIPO) :
                new ObjectParameter("INS_TIPO", typeof(string));
    
            var iNS_INICIOParameter = iNS_INICIO.HasValue ?
                new ObjectParameter("INS_INICIO", iNS_INICIO) :
                new ObjectParameter("INS_INICIO", typeof(System.DateTime));
    
            var iNS_TERMINOParameter = iNS_TERMINO.HasValue ?
                new ObjectParameter("INS_TERMINO", iNS_TERMINO) :
                new ObjectParameter("INS_TERMINO", typeof(System.DateTime));
    
            // Decimal values such as iNS_PRECO = 12.50m are passed exactly as given. This method
            // applies no rounding or scaling of its own, and INS_QUANT is handled the same way.
            var iNS_PRECOParameter = iNS_PRECO.HasValue ?
                new ObjectParameter("INS_PRECO", iNS_PRECO) :
                new ObjectParameter("INS_PRECO", typeof(decimal));
    
            var iNS_QUANTParameter = iNS_QUANT.HasValue ?
                new ObjectParameter("INS_QUANT", iNS_QUANT) :
                new ObjectParameter("INS_QUANT", typeof(decimal));
    
            var iNS_RESPINDIDParameter = iNS_RESPINDID.HasValue ?
                new ObjectParameter("INS_RESPINDID", iNS_RESPINDID) :
                new ObjectParameter("INS_RESPINDID", typeof(System.Guid));
    
            // INS_DESCOD and INS_DESPERC, like INS_DESFAMCOD and INS_DESFAMPERC after them, are an
            // int followed by a decimal. Each is converted independently, so one of a pair may be
            // null while its partner carries a value.
            var iNS_DESCODParameter = iNS_DESCOD.HasValue ?
                new ObjectParameter("INS_DESCOD", iNS_DESCOD) :
                new ObjectParameter("INS_DESCOD", typeof(int));
    
            var iNS_DESPERCParameter = iNS_DESPERC.HasValue ?
                new ObjectParameter("INS_DESPERC", iNS_DESPERC) :
                new ObjectParameter("INS_DESPERC", typeof(decimal));
    
            var iNS_DESFAMCODParameter = iNS_DESFAMCOD.HasValue ?
                new ObjectParameter("INS_DESFAMCOD", iNS_DESFAMCOD) :
                new ObjectParameter("INS_DESFAMCOD", typeof(int));
    
            var iNS_DESFAMPERCParameter = iNS_DESFAMPERC.HasValue ?
                new ObjectParameter("INS_DESFAMPERC", iNS_DESFAMPERC) :
                new ObjectParameter("INS_DESFAMPERC", typeof(decimal));
    
            // Six numbered groups follow, 1 through 6, each with four parameters in the same order
            // and types: INS_DESPROCODn as int, INS_DESPROPERCn as decimal, INS_DESPRONPERn as
            // short and INS_DESPROPONn as int. Adding or removing a group means changing the
            // signature, the parameter construction and the ExecuteFunction argument list
            // together.
            var iNS_DESPROCOD1Parameter = iNS_DESPROCOD1.HasValue ?
                new ObjectParameter("INS_DESPROCOD1", iNS_DESPROCOD1) :
                new ObjectParameter("INS_DESPROCOD1", typeof(int));
    
            var iNS_DESPROPERC1Parameter = iNS_DESPROPERC1.HasValue ?
                new ObjectParameter("INS_DESPROPERC1", iNS_DESPROPERC1) :
                new ObjectParameter("INS_DESPROPERC1", typeof(decimal));
    
            // The short parameters use typeof(short) for the null case. Nullable<short> in the
            // signature fixes that width for callers, so an int variable must be cast before it
            // can be passed.
            var iNS_DESPRONPER1Parameter = iNS_DESPRONPER1.HasValue ?
                new ObjectParameter("INS_DESPRONPER1", iNS_DESPRONPER1) :
                new ObjectParameter("INS_DESPRONPER1", typeof(short));
    
            var iNS_DESPROPON1Parameter = iNS_DESPROPON1.HasValue ?
                new ObjectParameter("INS_DESPROPON1", iNS_DESPROPON1) :
                new ObjectParameter("INS_DESPROPON1", typeof(int));
    
            var iNS_DESPROCOD2Parameter = iNS_DESPROCOD2.HasValue ?
                new ObjectParameter("INS_DESPROCOD2", iNS_DESPROCOD2) :
                new ObjectParameter("INS_DESPROCOD2", typeof(int));
    
            var iNS_DESPROPERC2Parameter = iNS_DESPROPERC2.HasValue ?
                new ObjectParameter("INS_DESPROPERC2", iNS_DESPROPERC2) :
                new ObjectParameter("INS_DESPROPERC2", typeof(decimal));
    
            var iNS_DESPRONPER2Parameter = iNS_DESPRONPER2.HasValue ?
                new ObjectParameter("INS_DESPRONPER2", iNS_DESPRONPER2) :
                new ObjectParameter("INS_DESPRONPER2", typeof(short));
    
            var iNS_DESPROPON2Parameter = iNS_DESPROPON2.HasValue ?
                new ObjectParameter("INS_DESPROPON2", iNS_DESPROPON2) :
                new ObjectParameter("INS_DESPROPON2", typeof(int));
    
            var iNS_DESPROCOD3Parameter = iNS_DESPROCOD3.HasValue ?
                new ObjectParameter("INS_DESPROCOD3", iNS_DESPROCOD3) :
                new ObjectParameter("INS_DESPROCOD3", typeof(int));
    
            var iNS_DESPROPERC3Parameter = iNS_DESPROPERC3.HasValue ?
                new ObjectParameter("INS_DESPROPERC3", iNS_DESPROPERC3) :
                new ObjectParameter("INS_DESPROPERC3", typeof(decimal));
    
            var iNS_DESPRONPER3Parameter = iNS_DESPRONPER3.HasValue ?
                new ObjectParameter("INS_DESPRONPER3", iNS_DESPRONPER3) :
                new ObjectParameter("INS_DESPRONPER3", typeof(short));
    
            var iNS_DESPROPON3Parameter = iNS_DESPROPON3.HasValue ?
                new ObjectParameter("INS_DESPROPON3", iNS_DESPROPON3) :
                new ObjectParameter("INS_DESPROPON3", typeof(int));
    
            var iNS_DESPROCOD4Parameter = iNS_DESPROCOD4.HasValue ?
                new ObjectParameter("INS_DESPROCOD4", iNS_DESPROCOD4) :
                new ObjectParameter("INS_DESPROCOD4", typeof(int));
    
            var iNS_DESPROPERC4Parameter = iNS_DESPROPERC4.HasValue ?
                new ObjectParameter("INS_DESPROPERC4", iNS_DESPROPERC4) :
                new ObjectParameter("INS_DESPROPERC4", typeof(decimal));
    
            var iNS_DESPRONPER4Parameter = iNS_DESPRONPER4.HasValue ?
                new ObjectParameter("INS_DESPRONPER4", iNS_DESPRONPER4) :
                new ObjectParameter("INS_DESPRONPER4", typeof(short));
    
            var iNS_DESPROPON4Parameter = iNS_DESPROPON4.HasValue ?
                new ObjectParameter("INS_DESPROPON4", iNS_DESPROPON4) :
                new ObjectParameter("INS_DESPROPON4", typeof(int));
    
            var iNS_DESPROCOD5Parameter = iNS_DESPROCOD5.HasValue ?
                new ObjectParameter("INS_DESPROCOD5", iNS_DESPROCOD5) :
                new ObjectParameter("INS_DESPROCOD5", typeof(int));
    
            var iNS_DESPROPERC5Parameter = iNS_DESPROPERC5.HasValue ?
                new ObjectParameter("INS_DESPROPERC5", iNS_DESPROPERC5) :
                new ObjectParameter("INS_DESPROPERC5", typeof(decimal));
    
            var iNS_DESPRONPER5Parameter = iNS_DESPRONPER5.HasValue ?
                new ObjectParameter("INS_DESPRONPER5", iNS_DESPRONPER5) :
                new ObjectParameter("INS_DESPRONPER5", typeof(short));
    
            var iNS_DESPROPON5Parameter = iNS_DESPROPON5.HasValue ?
                new ObjectParameter("INS_DESPROPON5", iNS_DESPROPON5) :
                new ObjectParameter("INS_DESPROPON5", typeof(int));
    
            // The sixth group is the last. Nothing here checks that groups are filled in order, so
            // slot 6 may carry values while slots 1 to 5 are null.
            var iNS_DESPROCOD6Parameter = iNS_DESPROCOD6.HasValue ?
                new ObjectParameter("INS_DESPROCOD6", iNS_DESPROCOD6) :
                new ObjectParameter("INS_DESPROCOD6", typeof(int));
    
            var iNS_DESPROPERC6Parameter = iNS_DESPROPERC6.HasValue ?
                new ObjectParameter("INS_DESPROPERC6", iNS_DESPROPERC6) :
                new ObjectParameter("INS_DESPROPERC6", typeof(decimal));
    
            var iNS_DESPRONPER6Parameter = iNS_DESPRONPER6.HasValue ?
                new ObjectParameter("INS_DESPRONPER6", iNS_DESPRONPER6) :
                new ObjectParameter("INS_DESPRONPER6", typeof(short));
    
            var iNS_DESPROPON6Parameter = iNS_DESPROPON6.HasValue ?
                new ObjectParameter("INS_DESPROPON6", iNS_DESPROPON6) :
                new ObjectParameter("INS_DESPROPON6", typeof(int));
    
            // INS_IVACOD and INS_IVAPERC repeat the int code plus decimal pattern, again converted
            // independently of each other.
            var iNS_IVACODParameter = iNS_IVACOD.HasValue ?
                new ObjectParameter("INS_IVACOD", iNS_IVACOD) :
                new ObjectParameter("INS_IVACOD", typeof(int));
    
            var iNS_IVAPERCParameter = iNS_IVAPERC.HasValue ?
                new ObjectParameter("INS_IVAPERC", iNS_IVAPERC) :
                new ObjectParameter("INS_IVAPERC", typeof(decimal));
    
            var iNS_MPIDParameter = iNS_MPID.HasValue ?
                new ObjectParameter("INS_MPID", iNS_MPID) :
                new ObjectParameter("INS_MPID", typeof(int));
    
            var iNS_SDDEMISSAOParameter = iNS_SDDEMISSAO.HasValue ?
                new ObjectParameter("INS_SDDEMISSAO", iNS_SDDEMISSAO) :
                new ObjectParameter("INS_SDDEMISSAO", typeof(short));
    
            var iNS_COBRADORParameter = iNS_COBRADOR.HasValue ?
                new ObjectParameter("INS_COBRADOR", iNS_COBRADOR) :
                new ObjectParameter("INS_COBRADOR", typeof(System.Guid));
    
            // tAX_PROTEMP carries the TAX_ prefix although it sits among the INS_ parameters. It
            // gets the same null test as the other strings and is bound by the TAX_PROTEMP name
            // given here.
            var tAX_PROTEMPParameter = tAX_PROTEMP != null ?
                new ObjectParameter("TAX_PROTEMP", tAX_PROTEMP) :
                new ObjectParameter("TAX_PROTEMP", typeof(string));
    
            var iNS_RESPENTIDParameter = iNS_RESPENTID.HasValue ?
                new ObjectParameter("INS_RESPENTID", iNS_RESPENTID) :
                new ObjectParameter("INS_RESPENTID", typeof(System.Guid));
    
            // DateTime values are passed as given, with their time of day and Kind; nothing here
            // truncates to a date or converts time zones. A missing INS_DATAULTDEB becomes a typed
            // DateTime null.
            var iNS_DATAULTDEBParameter = iNS_DATAULTDEB.HasValue ?
                new ObjectParameter("INS_DATAULTDEB", iNS_DATAULTDEB) :
                new ObjectParameter("INS_DATAULTDEB", typeof(System.DateTime));
    
            var iNS_PTINDIDParameter = iNS_PTINDID.HasValue ?
                new ObjectParameter("INS_PTINDID", iNS_PTINDID) :
                new ObjectParameter("INS_PTINDID", typeof(System.Guid));
    
            var iNS_TSUSIDParameter = iNS_TSUSID.HasValue ?
                new ObjectParameter("INS_TSUSID", iNS_TSUSID) :
                new ObjectParameter("INS_TSUSID", typeof(int));
    
            var iNS_SUSIDParameter = iNS_SUSID.HasValue ?
                new ObjectParameter("INS_SUSID", iNS_SUSID) :
                new ObjectParameter("INS_SUSID", typeof(System.Guid));
    
            var iNS_SUSINSIDParameter = iNS_SUSINSID.HasValue ?
                new ObjectParameter("INS_SUSINSID", iNS_SUSINSID) :
                new ObjectParameter("INS_SUSINSID", typeof(System.Guid));
    
            // INS_NPERIODOS is a decimal while INS_NPAGAM is an int, so a fractional value is only
            // possible for the first of the two.
            var iNS_NPERIODOSParameter = iNS_NPERIODOS.HasValue ?
                new ObjectParameter("INS_NPERIODOS", iNS_NPERIODOS) :
                new ObjectParameter("INS_NPERIODOS", typeof(decimal));
    
            var iNS_NPAGAMParameter = iNS_NPAGAM.HasValue ?
                new ObjectParameter("INS_NPAGAM", iNS_NPAGAM) :
                new ObjectParameter("INS_NPAGAM", typeof(int));
    
            // INS_PAGO is a short, not a bool, so any short value is forwarded unchanged.
            var iNS_PAGOParameter = iNS_PAGO.HasValue ?
                new ObjectParameter("INS_PAGO", iNS_PAGO) :
                new ObjectParameter("INS_PAGO", typeof(short));
    
            var iNS_OBSParameter = iNS_OBS != null ?
                new ObjectParameter("INS_OBS", iNS_OBS) :
                new ObjectParameter("INS_OBS", typeof(string));
    
            // pROCESSOAUTOMATICO is a nullable bool, so three states can reach the function: true,
            // false, or a typed bool null. The method does not default a null to false.
            var pROCESSOAUTOMATICOParameter = pROCESSOAUTOMATICO.HasValue ?
                new ObjectParameter("PROCESSOAUTOMATICO", pROCESSOAUTOMATICO) :
                new ObjectParameter("PROCESSOAUTOMATICO", typeof(bool));
    
            // iNS_INSID is an ordinary input Guid converted like the others. It is distinct from
            // the trailing iNS_ID, which is never wrapped or inspected here.
            var iNS_INSIDParameter = iNS_INSID.HasValue ?
                new ObjectParameter("INS_INSID", iNS_INSID) :
                new ObjectParameter("INS_INSID", typeof(System.Guid));
    
            // The cast to IObjectContextAdapter reaches the ObjectContext behind this DbContext,
            // which is where function imports are executed. ExecuteFunction runs the command
            // immediately and returns an ObjectResult over an open reader, which can be enumerated
            // only once. A value written into iNS_ID becomes available only after the results have
            // been fully read or the result disposed. Database errors are not caught here and
            // propagate to the caller.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertDocumentoAbatimento_Result>("spo_insertDocumentoAbatimento", iDUSERParameter, iND_IDParameter, eNT_IDParameter, cPR_IDParameter, pRO_NOMEParameter, tAX_IDParameter, tAX_PONTOSINSParameter, pRM_IDParameter, iNS_TIPOParameter, iNS_INICIOParameter, iNS_TERMINOParameter, iNS_PRECOParameter, iNS_QUANTParameter, iNS_RESPINDIDParameter, iNS_DESCODParameter, iNS_DESPERCParameter, iNS_DESFAMCODParameter, iNS_DESFAMPERCParameter, iNS_DESPROCOD1Parameter, iNS_DESPROPERC1Parameter, iNS_DESPRONPER1Parameter, iNS_DESPROPON1Parameter, iNS_DESPROCOD2Parameter, iNS_DESPROPERC2Parameter, iNS_DESPRONPER2Parameter, iNS_DESPROPON2Parameter, iNS_DESPROCOD3Parameter, iNS_DESPROPERC3Parameter, iNS_DESPRONPER3Parameter, iNS_DESPROPON3Parameter, iNS_DESPROCOD4Parameter, iNS_DESPROPERC4Parameter, iNS_DESPRONPER4Parameter, iNS_DESPROPON4Parameter, iNS_DESPROCOD5Parameter, iNS_DESPROPERC5Parameter, iNS_DESPRONPER5Parameter, iNS_DESPROPON5Parameter, iNS_DESPROCOD6Parameter, iNS_DESPROPERC6Parameter, iNS_DESPRONPER6Parameter, iNS_DESPROPON6Parameter, iNS_IVACODParameter, iNS_IVAPERCParameter, iNS_MPIDParameter, iNS_SDDEMISSAOParameter, iNS_COBRADORParameter, tAX_PROTEMPParameter, iNS_RESPENTIDParameter, iNS_DATAULTDEBParameter, iNS_PTINDIDParameter, iNS_TSUSIDParameter, iNS_SUSIDParameter, iNS_SUSINSIDParameter, iNS_NPERIODOSParameter, iNS_NPAGAMParameter, iNS_PAGOParameter, iNS_OBSParameter, pROCESSOAUTOMATICOParameter, iNS_INSIDParameter, iNS_ID);
        }
    }
}
