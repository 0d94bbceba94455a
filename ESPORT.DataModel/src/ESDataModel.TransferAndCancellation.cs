/*
 * Exposes two database store functions as methods on the Entity Framework context, so callers pass
 * ordinary C# values instead of building ADO.NET commands. Each method turns every argument into a
 * named ObjectParameter: one that carries the value when the argument is present, or a typed
 * parameter with no value when it is null. It then hands all of them to the underlying
 * ObjectContext's ExecuteFunction. spo_insertIndividuoTransferencia returns result rows typed as
 * spo_insertIndividuoTransferencia_Result. spo_updateInscricaoCancelamento returns an int and also
 * passes through one ObjectParameter that the caller creates and reads. Neither method reads
 * anything the other one sets, and the only thing they share is this context and its connection.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace ESPORT.DataModel
{
    public partial class ESDataModel : DbContext
    {
        /// <summary>
        /// Builds 69 ObjectParameters, one for each argument, and runs the store function mapped as
        /// "spo_insertIndividuoTransferencia". The ObjectResult it returns is filled from a data
        /// reader, so it can be enumerated only once; call ToList or something similar before
        /// reading it twice. It is virtual, so a derived context can override it. Any argument may
        /// be null: a null is sent as a typed empty parameter and is never skipped. Because every
        /// parameter is always supplied, the store function cannot tell an omitted value from an
        /// explicit NULL.
        /// </summary>
        public virtual System.Data.Entity.Core.Objects.ObjectResult<spo_insertIndividuoTransferencia_Result> spo_insertIndividuoTransferencia(Nullable<System.Guid> iDUSER, Nullable<System.Guid> iND_ID, Nullable<System.Guid> eNT_ID, Nullable<System.Guid> cPR_ID, string pRO_NOME, Nullable<System.Guid> tAX_ID, Nullable<int> tAX_PONTOSINS, Nullable<System.Guid> pRM_ID, string iNS_TIPO, Nullable<System.DateTime> iNS_INICIO, Nullable<System.DateTime> iNS_TERMINO, Nullable<decimal> iNS_PRECO, Nullable<decimal> iNS_QUANT, Nullable<System.Guid> iNS_RESPINDID, Nullable<int> iNS_DESCOD, Nullable<decimal> iNS_DESPERC, Nullable<int> iNS_DESFAMCOD, Nullable<decimal> iNS_DESFAMPERC, Nullable<int> iNS_DESPROCOD1, Nullable<decimal> iNS_DESPROPERC1, Nullable<short> iNS_DESPRONPER1, Nullable<int> iNS_DESPROPON1, Nullable<int> iNS_DESPROCOD2, Nullable<decimal> iNS_DESPROPERC2, Nullable<short> iNS_DESPRONPER2, Nullable<int> iNS_DESPROPON2, Nullable<int> iNS_DESPROCOD3, Nullable<decimal> iNS_DESPROPERC3, Nullable<short> iNS_DESPRONPER3, Nullable<int> iNS_DESPROPON3, Nullable<int> iNS_DESPROCOD4, Nullable<decimal> iNS_DESPROPERC4, Nullable<short> iNS_DESPRONPER4, Nullable<int> iNS_DESPROPON4, Nullable<int> iNS_DESPROCOD5, Nullable<decimal> iNS_DESPROPERC5, Nullable<short> iNS_DESPRONPER5, Nullable<int> iNS_DESPROPON5, Nullable<int> iNS_DESPROCOD6, Nullable<decimal> iNS_DESPROPERC6, Nullable<short> iNS_DESPRONPER6, Nullable<int> iNS_DESPROPON6, Nullable<int> iNS_IVACOD, Nullable<decimal> iNS_IVAPERC, Nullable<int> iNS_MPID, Nullable<short> iNS_SDDEMISSAO, string iNS_PROTEMP, Nullable<decimal> iNS_PERCEMP, Nullable<System.Guid> iNS_RESPENTID, Nullable<int> iNS_DOCEMPID, string iNS_DOCCENTRO, string iNS_DOCCODTD, Nullable<int> iNS_DOCNUMERO, Nullable<decimal> vALOR_LIQUIDADO, Nullable<System.DateTime> iNS_DATAULTDEB, Nullable<System.Guid> iNS_PTINDID, Nullable<int> iNS_TSUSID, Nullable<System.Guid> iNS_SUSID, Nullable<System.Guid> iNS_SUSINSID, Nullable<decimal> iNS_NPERIODOS, Nullable<int> iNS_NPAGAM, Nullable<short> iNS_PAGO, Nullable<System.Guid> iNS_RENOVOUDE, string iNS_OBS, Nullable<int> iNS_CACIFO, Nullable<System.Guid> iNS_OLD, Nullable<System.Guid> iNS_COBRADOR, Nullable<System.DateTime> iND_DTNASC, Nullable<int> iND_SOCION)
        {
            // Every block below follows the same pattern. When the nullable has a value, the
            // two-argument constructor stores that value and infers its type from it. When it is
            // null, the typeof constructor gives a parameter of the right type with no Value,
            // which Entity Framework sends to the database as NULL. The string passed to each
            // constructor must match a parameter name of the function import, or execution fails.
            var iDUSERParameter = iDUSER.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IDUSER", iDUSER) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IDUSER", typeof(System.Guid));

            // Guid identifiers are handled like IDUSER: Guid.Empty counts as a value and is sent
            // as a real all-zero Guid. Only a null Nullable<Guid> becomes a database NULL.
            var iND_IDParameter = iND_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", iND_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_ID", typeof(System.Guid));

            // The ENT_ID parameter is independent of IND_ID. The code does not require either one,
            // so both can be null at the same time.
            var eNT_IDParameter = eNT_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("ENT_ID", eNT_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("ENT_ID", typeof(System.Guid));

            var cPR_IDParameter = cPR_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("CPR_ID", cPR_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("CPR_ID", typeof(System.Guid));

            // Strings are checked with != null, not by emptiness. For example, pRO_NOME = "" is
            // sent as an empty string, while pRO_NOME = null produces a typed string parameter
            // with no value.
            var pRO_NOMEParameter = pRO_NOME != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_NOME", pRO_NOME) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRO_NOME", typeof(string));

            var tAX_IDParameter = tAX_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_ID", tAX_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_ID", typeof(System.Guid));

            // TAX_PONTOSINS is an int, and zero is a value. With tAX_PONTOSINS = 0, HasValue is
            // true, so 0 is sent rather than NULL.
            var tAX_PONTOSINSParameter = tAX_PONTOSINS.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_PONTOSINS", tAX_PONTOSINS) :
                new System.Data.Entity.Core.Objects.ObjectParameter("TAX_PONTOSINS", typeof(int));

            var pRM_IDParameter = pRM_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("PRM_ID", pRM_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("PRM_ID", typeof(System.Guid));

            // INS_TIPO is a string parameter, so it follows the same null-only check as PRO_NOME;
            // whitespace or empty text goes through unchanged.
            var iNS_TIPOParameter = iNS_TIPO != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_TIPO", iNS_TIPO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_TIPO", typeof(string));

            // INS_INICIO and INS_TERMINO are passed separately, and this code never compares them.
            // Any rule on their order, such as the start date coming before the end date, is left
            // to the store function.
            var iNS_INICIOParameter = iNS_INICIO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_INICIO", iNS_INICIO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_INICIO", typeof(System.DateTime));

            var iNS_TERMINOParameter = iNS_TERMINO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_TERMINO", iNS_TERMINO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_TERMINO", typeof(System.DateTime));

            // Money-like and quantity arguments use decimal, so no float rounding happens in C#. A
            // value of 12.50m reaches the parameter unchanged, and any scale or precision limit is
            // applied by the database column type.
            var iNS_PRECOParameter = iNS_PRECO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PRECO", iNS_PRECO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PRECO", typeof(decimal));

            var iNS_QUANTParameter = iNS_QUANT.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_QUANT", iNS_QUANT) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_QUANT", typeof(decimal));

            // INS_RESPINDID is another optional Guid. A null here is sent as NULL, not as
            // Guid.Empty.
            var iNS_RESPINDIDParameter = iNS_RESPINDID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_RESPINDID", iNS_RESPINDID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_RESPINDID", typeof(System.Guid));

            // INS_DESCOD is an int and INS_DESPERC is a decimal. Each pair like this is passed as
            // two separate parameters, with no check that both are present together.
            var iNS_DESCODParameter = iNS_DESCOD.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESCOD", iNS_DESCOD) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESCOD", typeof(int));

            var iNS_DESPERCParameter = iNS_DESPERC.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPERC", iNS_DESPERC) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPERC", typeof(decimal));

            var iNS_DESFAMCODParameter = iNS_DESFAMCOD.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESFAMCOD", iNS_DESFAMCOD) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESFAMCOD", typeof(int));

            var iNS_DESFAMPERCParameter = iNS_DESFAMPERC.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESFAMPERC", iNS_DESFAMPERC) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESFAMPERC", typeof(decimal));

            // INS_DESPROCOD1 through INS_DESPROPON6 form six numbered groups of four parameters.
            // In each group the types are int, decimal, short and int, in that order. When you add
            // or remove a group, update both the method signature and the ExecuteFunction argument
            // list so the two stay in step.
            var iNS_DESPROCOD1Parameter = iNS_DESPROCOD1.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD1", iNS_DESPROCOD1) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD1", typeof(int));

            var iNS_DESPROPERC1Parameter = iNS_DESPROPERC1.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC1", iNS_DESPROPERC1) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC1", typeof(decimal));

            // INS_DESPRONPER uses short, unlike its int neighbours. The typeof(short) in the null
            // branch must stay short so that an empty parameter still matches the function
            // import's declared type.
            var iNS_DESPRONPER1Parameter = iNS_DESPRONPER1.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER1", iNS_DESPRONPER1) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER1", typeof(short));

            var iNS_DESPROPON1Parameter = iNS_DESPROPON1.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON1", iNS_DESPROPON1) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON1", typeof(int));

            var iNS_DESPROCOD2Parameter = iNS_DESPROCOD2.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD2", iNS_DESPROCOD2) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD2", typeof(int));

            var iNS_DESPROPERC2Parameter = iNS_DESPROPERC2.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC2", iNS_DESPROPERC2) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC2", typeof(decimal));

            var iNS_DESPRONPER2Parameter = iNS_DESPRONPER2.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER2", iNS_DESPRONPER2) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER2", typeof(short));

            var iNS_DESPROPON2Parameter = iNS_DESPROPON2.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON2", iNS_DESPROPON2) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON2", typeof(int));

            var iNS_DESPROCOD3Parameter = iNS_DESPROCOD3.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD3", iNS_DESPROCOD3) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD3", typeof(int));

            var iNS_DESPROPERC3Parameter = iNS_DESPROPERC3.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC3", iNS_DESPROPERC3) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC3", typeof(decimal));

            var iNS_DESPRONPER3Parameter = iNS_DESPRONPER3.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER3", iNS_DESPRONPER3) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER3", typeof(short));

            var iNS_DESPROPON3Parameter = iNS_DESPROPON3.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON3", iNS_DESPROPON3) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON3", typeof(int));

            var iNS_DESPROCOD4Parameter = iNS_DESPROCOD4.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD4", iNS_DESPROCOD4) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD4", typeof(int));

            var iNS_DESPROPERC4Parameter = iNS_DESPROPERC4.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC4", iNS_DESPROPERC4) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC4", typeof(decimal));

            var iNS_DESPRONPER4Parameter = iNS_DESPRONPER4.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER4", iNS_DESPRONPER4) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER4", typeof(short));

            var iNS_DESPROPON4Parameter = iNS_DESPROPON4.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON4", iNS_DESPROPON4) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON4", typeof(int));

            var iNS_DESPROCOD5Parameter = iNS_DESPROCOD5.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD5", iNS_DESPROCOD5) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD5", typeof(int));

            var iNS_DESPROPERC5Parameter = iNS_DESPROPERC5.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC5", iNS_DESPROPERC5) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC5", typeof(decimal));

            var iNS_DESPRONPER5Parameter = iNS_DESPRONPER5.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER5", iNS_DESPRONPER5) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER5", typeof(short));

            var iNS_DESPROPON5Parameter = iNS_DESPROPON5.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON5", iNS_DESPROPON5) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON5", typeof(int));

            // Group 6 is the last numbered group and follows exactly the same int, decimal, short,
            // int layout as groups 1 to 5.
            var iNS_DESPROCOD6Parameter = iNS_DESPROCOD6.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD6", iNS_DESPROCOD6) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROCOD6", typeof(int));

            var iNS_DESPROPERC6Parameter = iNS_DESPROPERC6.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC6", iNS_DESPROPERC6) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPERC6", typeof(decimal));

            var iNS_DESPRONPER6Parameter = iNS_DESPRONPER6.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER6", iNS_DESPRONPER6) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPRONPER6", typeof(short));

            var iNS_DESPROPON6Parameter = iNS_DESPROPON6.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON6", iNS_DESPROPON6) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DESPROPON6", typeof(int));

            // INS_IVACOD is an int and INS_IVAPERC is a decimal, sent as two independent
            // parameters. Nothing here computes one from the other.
            var iNS_IVACODParameter = iNS_IVACOD.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_IVACOD", iNS_IVACOD) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_IVACOD", typeof(int));

            var iNS_IVAPERCParameter = iNS_IVAPERC.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_IVAPERC", iNS_IVAPERC) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_IVAPERC", typeof(decimal));

            var iNS_MPIDParameter = iNS_MPID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_MPID", iNS_MPID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_MPID", typeof(int));

            var iNS_SDDEMISSAOParameter = iNS_SDDEMISSAO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_SDDEMISSAO", iNS_SDDEMISSAO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_SDDEMISSAO", typeof(short));

            // INS_PROTEMP is a string, so a null sends a typed string parameter with no value,
            // while an empty string is sent as text.
            var iNS_PROTEMPParameter = iNS_PROTEMP != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PROTEMP", iNS_PROTEMP) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PROTEMP", typeof(string));

            var iNS_PERCEMPParameter = iNS_PERCEMP.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PERCEMP", iNS_PERCEMP) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PERCEMP", typeof(decimal));

            var iNS_RESPENTIDParameter = iNS_RESPENTID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_RESPENTID", iNS_RESPENTID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_RESPENTID", typeof(System.Guid));

            var iNS_DOCEMPIDParameter = iNS_DOCEMPID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DOCEMPID", iNS_DOCEMPID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DOCEMPID", typeof(int));

            // INS_DOCCENTRO and INS_DOCCODTD are strings, and INS_DOCEMPID and INS_DOCNUMERO are
            // ints. Each of the four is nulled independently, so a caller can send any mix of
            // them.
            var iNS_DOCCENTROParameter = iNS_DOCCENTRO != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DOCCENTRO", iNS_DOCCENTRO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DOCCENTRO", typeof(string));

            var iNS_DOCCODTDParameter = iNS_DOCCODTD != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DOCCODTD", iNS_DOCCODTD) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DOCCODTD", typeof(string));

            var iNS_DOCNUMEROParameter = iNS_DOCNUMERO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DOCNUMERO", iNS_DOCNUMERO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DOCNUMERO", typeof(int));

            // VALOR_LIQUIDADO is the only argument here whose name lacks a table prefix, but it is
            // handled the same way: null becomes a typed decimal parameter with no value.
            var vALOR_LIQUIDADOParameter = vALOR_LIQUIDADO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("VALOR_LIQUIDADO", vALOR_LIQUIDADO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("VALOR_LIQUIDADO", typeof(decimal));

            var iNS_DATAULTDEBParameter = iNS_DATAULTDEB.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DATAULTDEB", iNS_DATAULTDEB) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_DATAULTDEB", typeof(System.DateTime));

            var iNS_PTINDIDParameter = iNS_PTINDID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PTINDID", iNS_PTINDID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PTINDID", typeof(System.Guid));

            var iNS_TSUSIDParameter = iNS_TSUSID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_TSUSID", iNS_TSUSID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_TSUSID", typeof(int));

            var iNS_SUSIDParameter = iNS_SUSID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_SUSID", iNS_SUSID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_SUSID", typeof(System.Guid));

            var iNS_SUSINSIDParameter = iNS_SUSINSID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_SUSINSID", iNS_SUSINSID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_SUSINSID", typeof(System.Guid));

            // INS_NPERIODOS is a decimal, not an int, so fractional values such as 1.5m pass
            // through unchanged. INS_NPAGAM, just below, is an int.
            var iNS_NPERIODOSParameter = iNS_NPERIODOS.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_NPERIODOS", iNS_NPERIODOS) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_NPERIODOS", typeof(decimal));

            var iNS_NPAGAMParameter = iNS_NPAGAM.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_NPAGAM", iNS_NPAGAM) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_NPAGAM", typeof(int));

            var iNS_PAGOParameter = iNS_PAGO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PAGO", iNS_PAGO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_PAGO", typeof(short));

            var iNS_RENOVOUDEParameter = iNS_RENOVOUDE.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_RENOVOUDE", iNS_RENOVOUDE) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_RENOVOUDE", typeof(System.Guid));

            // INS_OBS is optional free text. This method and spo_updateInscricaoCancelamento both
            // use the parameter name "INS_OBS", but each call builds its own parameter object.
            var iNS_OBSParameter = iNS_OBS != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_OBS", iNS_OBS) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_OBS", typeof(string));

            var iNS_CACIFOParameter = iNS_CACIFO.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_CACIFO", iNS_CACIFO) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_CACIFO", typeof(int));

            var iNS_OLDParameter = iNS_OLD.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_OLD", iNS_OLD) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_OLD", typeof(System.Guid));

            var iNS_COBRADORParameter = iNS_COBRADOR.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_COBRADOR", iNS_COBRADOR) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_COBRADOR", typeof(System.Guid));

            var iND_DTNASCParameter = iND_DTNASC.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_DTNASC", iND_DTNASC) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_DTNASC", typeof(System.DateTime));

            // IND_SOCION is the last parameter built here. The ExecuteFunction call below lists
            // the parameters in the same order as the method signature.
            var iND_SOCIONParameter = iND_SOCION.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_SOCION", iND_SOCION) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IND_SOCION", typeof(int));

            // Casting this context to IObjectContextAdapter gives access to the ObjectContext,
            // because DbContext does not expose ExecuteFunction itself. The generic overload maps
            // each returned row onto spo_insertIndividuoTransferencia_Result. Any database error
            // surfaces as an exception from this call, and no partial result is returned.
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertIndividuoTransferencia_Result>("spo_insertIndividuoTransferencia", 
                iDUSERParameter, 
                iND_IDParameter, 
                eNT_IDParameter, 
                cPR_IDParameter, 
                pRO_NOMEParameter, 
                tAX_IDParameter, 
                tAX_PONTOSINSParameter, 
                pRM_IDParameter, 
                iNS_TIPOParameter, 
                iNS_INICIOParameter, 
                iNS_TERMINOParameter, 
                iNS_PRECOParameter, 
                iNS_QUANTParameter, 
                iNS_RESPINDIDParameter, 
                iNS_DESCODParameter, 
                iNS_DESPERCParameter, 
                iNS_DESFAMCODParameter, 
                iNS_DESFAMPERCParameter, 
                iNS_DESPROCOD1Parameter, 
                iNS_DESPROPERC1Parameter, 
                iNS_DESPRONPER1Parameter, 
                iNS_DESPROPON1Parameter, 
                iNS_DESPROCOD2Parameter, 
                iNS_DESPROPERC2Parameter, 
                iNS_DESPRONPER2Parameter, 
                iNS_DESPROPON2Parameter, 
                iNS_DESPROCOD3Parameter, 
                iNS_DESPROPERC3Parameter, 
                iNS_DESPRONPER3Parameter, 
                iNS_DESPROPON3Parameter, 
                iNS_DESPROCOD4Parameter, 
                iNS_DESPROPERC4Parameter, 
                iNS_DESPRONPER4Parameter, 
                iNS_DESPROPON4Parameter, 
                iNS_DESPROCOD5Parameter, 
                iNS_DESPROPERC5Parameter, 
                iNS_DESPRONPER5Parameter, 
                iNS_DESPROPON5Parameter, 
                iNS_DESPROCOD6Parameter, 
                iNS_DESPROPERC6Parameter, 
                iNS_DESPRONPER6Parameter, 
                iNS_DESPROPON6Parameter, 
                iNS_IVACODParameter, 
                iNS_IVAPERCParameter, 
                iNS_MPIDParameter, 
                iNS_SDDEMISSAOParameter, 
                iNS_PROTEMPParameter, 
                iNS_PERCEMPParameter, 
                iNS_RESPENTIDParameter, 
                iNS_DOCEMPIDParameter, 
                iNS_DOCCENTROParameter, 
                iNS_DOCCODTDParameter, 
                iNS_DOCNUMEROParameter, 
                vALOR_LIQUIDADOParameter, 
                iNS_DATAULTDEBParameter, 
                iNS_PTINDIDParameter, 
                iNS_TSUSIDParameter, 
                iNS_SUSIDParameter, 
                iNS_SUSINSIDParameter, 
                iNS_NPERIODOSParameter, 
                iNS_NPAGAMParameter, 
                iNS_PAGOParameter, 
                iNS_RENOVOUDEParameter, 
                iNS_OBSParameter, 
                iNS_CACIFOParameter, 
                iNS_OLDParameter, 
                iNS_COBRADORParameter, 
                iND_DTNASCParameter, 
                iND_SOCIONParameter);
        }
        
        /// <summary>
        /// Runs the store function mapped as "spo_updateInscricaoCancelamento" with eight
        /// parameters built here plus the caller's cancelada parameter. The int it returns is what
        /// ExecuteFunction reports for rows affected, and that count depends on how the procedure
        /// reports counts. It does not return rows.
        /// </summary>
        public virtual int spo_updateInscricaoCancelamento(Nullable<System.Guid> idUser, Nullable<System.Guid> iNS_ID, Nullable<System.DateTime> iNS_CANCELAREM, Nullable<int> mOT_ID, Nullable<bool> mOT_DIVIDA, string iNS_OBS, Nullable<bool> cancelar, Nullable<System.Guid> iNS_TRANSFERENCIA, System.Data.Entity.Core.Objects.ObjectParameter cancelada)
        {
            // The parameter name here is "IdUser", written with different casing from "IDUSER" in
            // the method above. Each name must match its own function import, so do not make the
            // two consistent without also changing the mapping.
            var idUserParameter = idUser.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("IdUser", idUser) :
                new System.Data.Entity.Core.Objects.ObjectParameter("IdUser", typeof(System.Guid));

            var iNS_IDParameter = iNS_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_ID", iNS_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_ID", typeof(System.Guid));

            var iNS_CANCELAREMParameter = iNS_CANCELAREM.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_CANCELAREM", iNS_CANCELAREM) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_CANCELAREM", typeof(System.DateTime));

            var mOT_IDParameter = mOT_ID.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("MOT_ID", mOT_ID) :
                new System.Data.Entity.Core.Objects.ObjectParameter("MOT_ID", typeof(int));

            // MOT_DIVIDA and Cancelar are Nullable<bool>, which allows three states. For example,
            // cancelar = false has a value and sends false, while cancelar = null sends NULL. The
            // store function therefore sees three distinct inputs.
            var mOT_DIVIDAParameter = mOT_DIVIDA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("MOT_DIVIDA", mOT_DIVIDA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("MOT_DIVIDA", typeof(bool));

            var iNS_OBSParameter = iNS_OBS != null ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_OBS", iNS_OBS) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_OBS", typeof(string));

            // The Cancelar parameter is built like the others. This method never tests its value,
            // so what true, false or NULL does is decided entirely by the store function.
            var cancelarParameter = cancelar.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("Cancelar", cancelar) :
                new System.Data.Entity.Core.Objects.ObjectParameter("Cancelar", typeof(bool));

            // INS_TRANSFERENCIA is an optional Guid. A null is sent as NULL, and Guid.Empty is
            // sent as a real all-zero value.
            var iNS_TRANSFERENCIAParameter = iNS_TRANSFERENCIA.HasValue ?
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_TRANSFERENCIA", iNS_TRANSFERENCIA) :
                new System.Data.Entity.Core.Objects.ObjectParameter("INS_TRANSFERENCIA", typeof(System.Guid));

            // The non-generic ExecuteFunction overload returns an int instead of rows. The
            // cancelada argument is passed exactly as the caller built it, with no null check
            // here. Its name must match the function import, and once the call returns, the caller
            // reads its Value to see whatever the function wrote back.
            return ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_updateInscricaoCancelamento", 
                idUserParameter, 
                iNS_IDParameter, 
                iNS_CANCELAREMParameter, 
                mOT_IDParameter, 
                mOT_DIVIDAParameter, 
                iNS_OBSParameter, 
                cancelarParameter, 
                iNS_TRANSFERENCIAParameter, 
                cancelada);
        }
    }
}
