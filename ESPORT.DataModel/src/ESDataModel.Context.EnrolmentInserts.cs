/*
 * Exposes two database stored procedures as methods on the Entity Framework 6 context, so callers
 * pass ordinary nullable .NET values instead of building commands by hand. Each method turns every
 * input argument into a named ObjectParameter, sending a typed NULL when the argument is null,
 * then hands the whole list to ObjectContext.ExecuteFunction, which runs the procedure and returns
 * its rows as an ObjectResult. The first method also forwards two caller-supplied ObjectParameters
 * unchanged, and the call can fill their Value from the procedure's output. The two methods share
 * nothing but the context and its connection.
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
        /// Runs spo_insertIndividuoInscricao with 71 input values and two output parameters, 73
        /// arguments in all. Every input is nullable, so any of them can be left out, and a null
        /// reaches the procedure as a NULL of that argument's .NET type rather than being dropped.
        /// iND_SOCION and iNS_ID are not converted or checked. The caller must create them with the
        /// names and types the function import declares. Their Value is populated only after the
        /// returned ObjectResult has been read to the end or disposed, because output values follow
        /// the result rows on the data reader.
        /// </summary>
        public virtual ObjectResult<spo_insertIndividuoInscricao_Result> spo_insertIndividuoInscricao(Nullable<System.Guid> iDUSER, Nullable<System.Guid> iND_ID, Nullable<System.Guid> eNT_ID, Nullable<System.Guid> cPR_ID, string pRO_NOME, Nullable<System.Guid> tAX_ID, Nullable<int> tAX_PONTOSINS, Nullable<System.Guid> pRM_ID, string iNS_TIPO, Nullable<System.DateTime> iNS_INICIO, Nullable<System.DateTime> iNS_TERMINO, Nullable<decimal> iNS_PRECO, Nullable<decimal> iNS_QUANT, Nullable<System.Guid> iNS_RESPINDID, Nullable<int> iNS_DESCOD, Nullable<decimal> iNS_DESPERC, Nullable<int> iNS_DESFAMCOD, Nullable<decimal> iNS_DESFAMPERC, Nullable<int> iNS_DESPROCOD1, Nullable<decimal> iNS_DESPROPERC1, Nullable<short> iNS_DESPRONPER1, Nullable<int> iNS_DESPROPON1, Nullable<int> iNS_DESPROCOD2, Nullable<decimal> iNS_DESPROPERC2, Nullable<short> iNS_DESPRONPER2, Nullable<int> iNS_DESPROPON2, Nullable<int> iNS_DESPROCOD3, Nullable<decimal> iNS_DESPROPERC3, Nullable<short> iNS_DESPRONPER3, Nullable<int> iNS_DESPROPON3, Nullable<int> iNS_DESPROCOD4, Nullable<decimal> iNS_DESPROPERC4, Nullable<short> iNS_DESPRONPER4, Nullable<int> iNS_DESPROPON4, Nullable<int> iNS_DESPROCOD5, Nullable<decimal> iNS_DESPROPERC5, Nullable<short> iNS_DESPRONPER5, Nullable<int> iNS_DESPROPON5, Nullable<int> iNS_DESPROCOD6, Nullable<decimal> iNS_DESPROPERC6, Nullable<short> iNS_DESPRONPER6, Nullable<int> iNS_DESPROPON6, Nullable<int> iNS_IVACOD, Nullable<decimal> iNS_IVAPERC, Nullable<int> iNS_MPID, string iNS_PROTEMP, Nullable<decimal> iNS_PERCEMP, Nullable<System.Guid> iNS_RESPENTID, Nullable<int> iNS_DOCEMPID, string iNS_DOCCENTRO, string iNS_DOCCODTD, Nullable<int> iNS_DOCNUMERO, Nullable<decimal> vALOR_LIQUIDADO, Nullable<System.DateTime> iNS_DATAULTDEB, Nullable<System.Guid> iNS_PTINDID, Nullable<int> iNS_TSUSID, Nullable<System.Guid> iNS_SUSID, Nullable<System.Guid> iNS_SUSINSID, Nullable<decimal> iNS_NPERIODOS, Nullable<int> iNS_NPAGAM, Nullable<short> iNS_PAGO, Nullable<System.Guid> iNS_RENOVOUDE, string iNS_OBS, Nullable<int> iNS_CACIFO, Nullable<bool> iNS_TRANSFERENCIA, Nullable<System.Guid> iNS_COBRADOR, Nullable<System.DateTime> iND_DTNASC, Nullable<bool> pROCESSOAUTOMATICO, Nullable<System.DateTime> iNS_DATATRANSFERENCIA, Nullable<short> iNS_SDDEMISSAO, Nullable<System.Guid> iNS_INSID, ObjectParameter iND_SOCION, ObjectParameter iNS_ID)
        {
            // Every input follows this shape. When HasValue is true, the constructor that stores
            // the value is used. Otherwise the constructor taking a Type builds a parameter with a
            // null Value but a known type, so the provider can still send a NULL. For example,
            // iDUSER = null yields parameter IDUSER of type Guid with no value. The name string
            // must match the parameter name declared for the function import in the model.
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
    
            // Strings are reference types, so the test is != null instead of HasValue. An empty
            // string is not null and is sent as an empty string rather than NULL, so a caller that
            // wants NULL stored must pass null.
            var pRO_NOMEParameter = pRO_NOME != null ?
                new ObjectParameter("PRO_NOME", pRO_NOME) :
                new ObjectParameter("PRO_NOME", typeof(string));
    
            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(System.Guid));
    
            // A value of 0 has HasValue true and is sent as 0, which the procedure receives as
            // distinct from the NULL sent for a null argument. The same holds for every numeric,
            // Guid and bool input below, including false.
            var tAX_PONTOSINSParameter = tAX_PONTOSINS.HasValue ?
                new ObjectParameter("TAX_PONTOSINS", tAX_PONTOSINS) :
                new ObjectParameter("TAX_PONTOSINS", typeof(int));
    
            var pRM_IDParameter = pRM_ID.HasValue ?
                new ObjectParameter("PRM_ID", pRM_ID) :
                new ObjectParameter("PRM_ID", typeof(System.Guid));
    
            var iNS_TIPOParameter = iNS_TIPO != null ?
                new ObjectParameter("INS_TIPO", iNS_TIPO) :
                new ObjectParameter("INS_TIPO", typeof(string));
    
            // DateTime values are forwarded exactly as given. Nothing here truncates them or
            // converts time zones, so any rounding to a column's precision happens beyond this
            // method.
            var iNS_INICIOParameter = iNS_INICIO.HasValue ?
                new ObjectParameter("INS_INICIO", iNS_INICIO) :
                new ObjectParameter("INS_INICIO", typeof(System.DateTime));
    
            var iNS_TERMINOParameter = iNS_TERMINO.HasValue ?
                new ObjectParameter("INS_TERMINO", iNS_TERMINO) :
                new ObjectParameter("INS_TERMINO", typeof(System.DateTime));
    
            // Decimal arguments travel as decimal, so no floating-point rounding is introduced
            // before the call. For example, iNS_PRECO = 12.50m arrives as INS_PRECO with value
            // 12.50.
            var iNS_PRECOParameter = iNS_PRECO.HasValue ?
                new ObjectParameter("INS_PRECO", iNS_PRECO) :
                new ObjectParameter("INS_PRECO", typeof(decimal));
    
            var iNS_QUANTParameter = iNS_QUANT.HasValue ?
                new ObjectParameter("INS_QUANT", iNS_QUANT) :
                new ObjectParameter("INS_QUANT", typeof(decimal));
    
            var iNS_RESPINDIDParameter = iNS_RESPINDID.HasValue ?
                new ObjectParameter("INS_RESPINDID", iNS_RESPINDID) :
                new ObjectParameter("INS_RESPINDID", typeof(System.Guid));
    
            // INS_DESCOD/INS_DESPERC and INS_DESFAMCOD/INS_DESFAMPERC each pair an int with a
            // decimal. Both halves are converted independently, so an int with a null decimal, or
            // the reverse, is not rejected here and reaches the procedure as given.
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
    
            // The next 24 parameters form six numbered groups, 1 to 6. Each group holds four
            // values in the same order: an int ...COD, a decimal ...PERC, a short ...NPER and an
            // int ...PON. Adding a group would need four variables here, four matching entries in
            // the ExecuteFunction call below, and the same parameters on the procedure and the
            // function import.
            var iNS_DESPROCOD1Parameter = iNS_DESPROCOD1.HasValue ?
                new ObjectParameter("INS_DESPROCOD1", iNS_DESPROCOD1) :
                new ObjectParameter("INS_DESPROCOD1", typeof(int));
    
            var iNS_DESPROPERC1Parameter = iNS_DESPROPERC1.HasValue ?
                new ObjectParameter("INS_DESPROPERC1", iNS_DESPROPERC1) :
                new ObjectParameter("INS_DESPROPERC1", typeof(decimal));
    
            // NPER arguments are Nullable<short>, so any wider number must be cast by the caller
            // to fit -32768 to 32767 before this method is called.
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
    
            // Leaving all four arguments of a group null sends four typed NULLs, because nothing
            // here skips a group.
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
    
            // INS_IVACOD and INS_IVAPERC follow the same int-plus-decimal pattern as the pairs
            // above, and nothing ties one to the other.
            var iNS_IVACODParameter = iNS_IVACOD.HasValue ?
                new ObjectParameter("INS_IVACOD", iNS_IVACOD) :
                new ObjectParameter("INS_IVACOD", typeof(int));
    
            var iNS_IVAPERCParameter = iNS_IVAPERC.HasValue ?
                new ObjectParameter("INS_IVAPERC", iNS_IVAPERC) :
                new ObjectParameter("INS_IVAPERC", typeof(decimal));
    
            var iNS_MPIDParameter = iNS_MPID.HasValue ?
                new ObjectParameter("INS_MPID", iNS_MPID) :
                new ObjectParameter("INS_MPID", typeof(int));
    
            var iNS_PROTEMPParameter = iNS_PROTEMP != null ?
                new ObjectParameter("INS_PROTEMP", iNS_PROTEMP) :
                new ObjectParameter("INS_PROTEMP", typeof(string));
    
            var iNS_PERCEMPParameter = iNS_PERCEMP.HasValue ?
                new ObjectParameter("INS_PERCEMP", iNS_PERCEMP) :
                new ObjectParameter("INS_PERCEMP", typeof(decimal));
    
            var iNS_RESPENTIDParameter = iNS_RESPENTID.HasValue ?
                new ObjectParameter("INS_RESPENTID", iNS_RESPENTID) :
                new ObjectParameter("INS_RESPENTID", typeof(System.Guid));
    
            var iNS_DOCEMPIDParameter = iNS_DOCEMPID.HasValue ?
                new ObjectParameter("INS_DOCEMPID", iNS_DOCEMPID) :
                new ObjectParameter("INS_DOCEMPID", typeof(int));
    
            // INS_DOCCENTRO and INS_DOCCODTD are strings and so use the null test. Along with the
            // ints INS_DOCEMPID and INS_DOCNUMERO, they are four separate parameters, none derived
            // from another.
            var iNS_DOCCENTROParameter = iNS_DOCCENTRO != null ?
                new ObjectParameter("INS_DOCCENTRO", iNS_DOCCENTRO) :
                new ObjectParameter("INS_DOCCENTRO", typeof(string));
    
            var iNS_DOCCODTDParameter = iNS_DOCCODTD != null ?
                new ObjectParameter("INS_DOCCODTD", iNS_DOCCODTD) :
                new ObjectParameter("INS_DOCCODTD", typeof(string));
    
            var iNS_DOCNUMEROParameter = iNS_DOCNUMERO.HasValue ?
                new ObjectParameter("INS_DOCNUMERO", iNS_DOCNUMERO) :
                new ObjectParameter("INS_DOCNUMERO", typeof(int));
    
            var vALOR_LIQUIDADOParameter = vALOR_LIQUIDADO.HasValue ?
                new ObjectParameter("VALOR_LIQUIDADO", vALOR_LIQUIDADO) :
                new ObjectParameter("VALOR_LIQUIDADO", typeof(decimal));
    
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
    
            var iNS_NPERIODOSParameter = iNS_NPERIODOS.HasValue ?
                new ObjectParameter("INS_NPERIODOS", iNS_NPERIODOS) :
                new ObjectParameter("INS_NPERIODOS", typeof(decimal));
    
            var iNS_NPAGAMParameter = iNS_NPAGAM.HasValue ?
                new ObjectParameter("INS_NPAGAM", iNS_NPAGAM) :
                new ObjectParameter("INS_NPAGAM", typeof(int));
    
            // INS_PAGO and INS_SDDEMISSAO are passed as short, not bool. Any short value, not only
            // 0 or 1, is accepted here and forwarded.
            var iNS_PAGOParameter = iNS_PAGO.HasValue ?
                new ObjectParameter("INS_PAGO", iNS_PAGO) :
                new ObjectParameter("INS_PAGO", typeof(short));
    
            var iNS_RENOVOUDEParameter = iNS_RENOVOUDE.HasValue ?
                new ObjectParameter("INS_RENOVOUDE", iNS_RENOVOUDE) :
                new ObjectParameter("INS_RENOVOUDE", typeof(System.Guid));
    
            var iNS_OBSParameter = iNS_OBS != null ?
                new ObjectParameter("INS_OBS", iNS_OBS) :
                new ObjectParameter("INS_OBS", typeof(string));
    
            var iNS_CACIFOParameter = iNS_CACIFO.HasValue ?
                new ObjectParameter("INS_CACIFO", iNS_CACIFO) :
                new ObjectParameter("INS_CACIFO", typeof(int));
    
            // bool? inputs such as INS_TRANSFERENCIA and PROCESSOAUTOMATICO have three states
            // here. A null becomes a typed bool NULL, not false.
            var iNS_TRANSFERENCIAParameter = iNS_TRANSFERENCIA.HasValue ?
                new ObjectParameter("INS_TRANSFERENCIA", iNS_TRANSFERENCIA) :
                new ObjectParameter("INS_TRANSFERENCIA", typeof(bool));
    
            var iNS_COBRADORParameter = iNS_COBRADOR.HasValue ?
                new ObjectParameter("INS_COBRADOR", iNS_COBRADOR) :
                new ObjectParameter("INS_COBRADOR", typeof(System.Guid));
    
            var iND_DTNASCParameter = iND_DTNASC.HasValue ?
                new ObjectParameter("IND_DTNASC", iND_DTNASC) :
                new ObjectParameter("IND_DTNASC", typeof(System.DateTime));
    
            var pROCESSOAUTOMATICOParameter = pROCESSOAUTOMATICO.HasValue ?
                new ObjectParameter("PROCESSOAUTOMATICO", pROCESSOAUTOMATICO) :
                new ObjectParameter("PROCESSOAUTOMATICO", typeof(bool));
    
            var iNS_DATATRANSFERENCIAParameter = iNS_DATATRANSFERENCIA.HasValue ?
                new ObjectParameter("INS_DATATRANSFERENCIA", iNS_DATATRANSFERENCIA) :
                new ObjectParameter("INS_DATATRANSFERENCIA", typeof(System.DateTime));
    
            var iNS_SDDEMISSAOParameter = iNS_SDDEMISSAO.HasValue ?
                new ObjectParameter("INS_SDDEMISSAO", iNS_SDDEMISSAO) :
                new ObjectParameter("INS_SDDEMISSAO", typeof(short));
    
            // INS_INSID is the last input. It is a separate parameter from the output INS_ID
            // passed after it, so supplying a Guid here neither sets nor reads the output value.
            var iNS_INSIDParameter = iNS_INSID.HasValue ?
                new ObjectParameter("INS_INSID", iNS_INSID) :
                new ObjectParameter("INS_INSID", typeof(System.Guid));
    
            // Casting to IObjectContextAdapter exposes the ObjectContext beneath the DbContext,
            // and ExecuteFunction runs a function import with ObjectParameters. The 71 built
            // parameters are followed by iND_SOCION and iNS_ID unchanged. The ObjectResult can be
            // enumerated only once, so a caller that needs the rows again must copy them, for
            // example with ToList. Reading to the end this way also makes the output values
            // available.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertIndividuoInscricao_Result>("spo_insertIndividuoInscricao", iDUSERParameter, iND_IDParameter, eNT_IDParameter, cPR_IDParameter, pRO_NOMEParameter, tAX_IDParameter, tAX_PONTOSINSParameter, pRM_IDParameter, iNS_TIPOParameter, iNS_INICIOParameter, iNS_TERMINOParameter, iNS_PRECOParameter, iNS_QUANTParameter, iNS_RESPINDIDParameter, iNS_DESCODParameter, iNS_DESPERCParameter, iNS_DESFAMCODParameter, iNS_DESFAMPERCParameter, iNS_DESPROCOD1Parameter, iNS_DESPROPERC1Parameter, iNS_DESPRONPER1Parameter, iNS_DESPROPON1Parameter, iNS_DESPROCOD2Parameter, iNS_DESPROPERC2Parameter, iNS_DESPRONPER2Parameter, iNS_DESPROPON2Parameter, iNS_DESPROCOD3Parameter, iNS_DESPROPERC3Parameter, iNS_DESPRONPER3Parameter, iNS_DESPROPON3Parameter, iNS_DESPROCOD4Parameter, iNS_DESPROPERC4Parameter, iNS_DESPRONPER4Parameter, iNS_DESPROPON4Parameter, iNS_DESPROCOD5Parameter, iNS_DESPROPERC5Parameter, iNS_DESPRONPER5Parameter, iNS_DESPROPON5Parameter, iNS_DESPROCOD6Parameter, iNS_DESPROPERC6Parameter, iNS_DESPRONPER6Parameter, iNS_DESPROPON6Parameter, iNS_IVACODParameter, iNS_IVAPERCParameter, iNS_MPIDParameter, iNS_PROTEMPParameter, iNS_PERCEMPParameter, iNS_RESPENTIDParameter, iNS_DOCEMPIDParameter, iNS_DOCCENTROParameter, iNS_DOCCODTDParameter, iNS_DOCNUMEROParameter, vALOR_LIQUIDADOParameter, iNS_DATAULTDEBParameter, iNS_PTINDIDParameter, iNS_TSUSIDParameter, iNS_SUSIDParameter, iNS_SUSINSIDParameter, iNS_NPERIODOSParameter, iNS_NPAGAMParameter, iNS_PAGOParameter, iNS_RENOVOUDEParameter, iNS_OBSParameter, iNS_CACIFOParameter, iNS_TRANSFERENCIAParameter, iNS_COBRADORParameter, iND_DTNASCParameter, pROCESSOAUTOMATICOParameter, iNS_DATATRANSFERENCIAParameter, iNS_SDDEMISSAOParameter, iNS_INSIDParameter, iND_SOCION, iNS_ID);
        }
    
        /// <summary>
        /// Runs spo_insertIndividuoInscricaoHorarios with six nullable inputs and no output
        /// parameters, returning its rows as an ObjectResult. If its iNS_ID comes from the first
        /// method's output parameter, that value is set only after the first result has been fully
        /// read.
        /// </summary>
        public virtual ObjectResult<spo_insertIndividuoInscricaoHorarios_Result> spo_insertIndividuoInscricaoHorarios(Nullable<System.Guid> iDUSER, Nullable<System.Guid> iNS_ID, Nullable<System.Guid> hOM_ID, Nullable<System.DateTime> iNS_INICIO, Nullable<System.DateTime> iNS_TERMINO, Nullable<System.Guid> iNS_ACBHID)
        {
            // This uses the same typed-NULL pattern, so a null IDUSER is sent as a Guid NULL
            // instead of being omitted, and the procedure always receives all six parameters.
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));
    
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(System.Guid));
    
            var hOM_IDParameter = hOM_ID.HasValue ?
                new ObjectParameter("HOM_ID", hOM_ID) :
                new ObjectParameter("HOM_ID", typeof(System.Guid));
    
            // INS_INICIO and INS_TERMINO are forwarded independently. Nothing here compares them
            // to each other or to other dates, so any ordering rule must be enforced by the
            // procedure or the caller.
            var iNS_INICIOParameter = iNS_INICIO.HasValue ?
                new ObjectParameter("INS_INICIO", iNS_INICIO) :
                new ObjectParameter("INS_INICIO", typeof(System.DateTime));
    
            var iNS_TERMINOParameter = iNS_TERMINO.HasValue ?
                new ObjectParameter("INS_TERMINO", iNS_TERMINO) :
                new ObjectParameter("INS_TERMINO", typeof(System.DateTime));
    
            var iNS_ACBHIDParameter = iNS_ACBHID.HasValue ?
                new ObjectParameter("INS_ACBHID", iNS_ACBHID) :
                new ObjectParameter("INS_ACBHID", typeof(System.Guid));
    
            // The six parameters are passed in the same order as the method's arguments. As with
            // the first method, the result can be enumerated only once. Its data reader stays open
            // until the result is read or disposed, so disposing it promptly frees the connection
            // for the next command.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertIndividuoInscricaoHorarios_Result>("spo_insertIndividuoInscricaoHorarios", iDUSERParameter, iNS_IDParameter, hOM_IDParameter, iNS_INICIOParameter, iNS_TERMINOParameter, iNS_ACBHIDParameter);
        }
    }
}
