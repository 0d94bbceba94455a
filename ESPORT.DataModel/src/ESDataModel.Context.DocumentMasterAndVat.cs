/*
 * Wraps three database stored procedures as typed methods on the Entity Framework 6 context. Two
 * of them take the same long run of CMA_ arguments, and one of those two also takes
 * VALOR_LIQUIDADO. The third takes DIVA_ arguments plus one ObjectParameter that the caller
 * builds. Each method turns its arguments into named ObjectParameter objects, giving a value when
 * one is supplied and a typed null otherwise. It then runs the procedure through the underlying
 * ObjectContext and returns the rows as an ObjectResult of the matching result type. No state is
 * kept between calls beyond the context itself.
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
        /// Runs spo_insertDocumentoFactura with 33 parameters: the same 32 that
        /// spo_insertDocumentoMaster takes, plus VALOR_LIQUIDADO placed between ULTDATA_TDO and
        /// VENDEDOR. Being virtual, it can be overridden by a derived context, for example a test
        /// double that returns canned rows without touching the database.
        /// </summary>
        public virtual ObjectResult<spo_insertDocumentoFactura_Result> spo_insertDocumentoFactura(Nullable<int> cMA_EMPID, string cMA_CENTRO, string cMA_CODTD, Nullable<int> cMA_NUMERO, string cMA_MOTIVO, Nullable<short> cMA_VIA, Nullable<System.Guid> cMA_INDID, Nullable<System.Guid> cMA_ENTID, string cMA_NOME, string cMA_PAIS, string cMA_NIF, string cMA_MORADA, string cMA_CODPOSTAL, Nullable<int> cMA_VISNUM, string cMA_VISSTR, Nullable<decimal> cMA_ILIQUIDO, Nullable<decimal> cMA_DESCONTO, string cMA_IVACODREGIAO, Nullable<decimal> cMA_IVAISENTO, Nullable<decimal> cMA_IVAREDUZIDO, Nullable<decimal> cMA_IVAINTERMEDIO, Nullable<decimal> cMA_IVANORMAL, Nullable<decimal> cMA_IVAOUTROS, string cMA_SOFTWARECERTIFICATENUMBER, string cMA_CRIPTA, Nullable<int> cMA_KEYVERSION, string cMA_OBS, string cMA_OLDNUM, Nullable<System.DateTime> uLTDATA_TDO, Nullable<decimal> vALOR_LIQUIDADO, Nullable<System.Guid> vENDEDOR, string cONFIG_NUMERACAO, Nullable<System.Guid> iDUSER)
        {
            // Every argument follows one pattern. A nullable value type with HasValue, or a string
            // that is not null, becomes a parameter carrying that value. Otherwise the parameter
            // is built from the CLR type alone, so its Value stays null and the procedure receives
            // a NULL of that type. For example, cMA_EMPID = 7 yields CMA_EMPID = 7, while
            // cMA_EMPID = null yields an int-typed CMA_EMPID with no value.
            var cMA_EMPIDParameter = cMA_EMPID.HasValue ?
                new ObjectParameter("CMA_EMPID", cMA_EMPID) :
                new ObjectParameter("CMA_EMPID", typeof(int));
    
            // Strings are tested against null only, so an empty or whitespace string is sent as
            // given rather than being turned into NULL.
            var cMA_CENTROParameter = cMA_CENTRO != null ?
                new ObjectParameter("CMA_CENTRO", cMA_CENTRO) :
                new ObjectParameter("CMA_CENTRO", typeof(string));
    
            var cMA_CODTDParameter = cMA_CODTD != null ?
                new ObjectParameter("CMA_CODTD", cMA_CODTD) :
                new ObjectParameter("CMA_CODTD", typeof(string));
    
            // The quoted names are what tie each value to a procedure parameter. Renaming one here
            // without the matching change in the model's function import breaks the call at run
            // time rather than at compile time.
            var cMA_NUMEROParameter = cMA_NUMERO.HasValue ?
                new ObjectParameter("CMA_NUMERO", cMA_NUMERO) :
                new ObjectParameter("CMA_NUMERO", typeof(int));
    
            var cMA_MOTIVOParameter = cMA_MOTIVO != null ?
                new ObjectParameter("CMA_MOTIVO", cMA_MOTIVO) :
                new ObjectParameter("CMA_MOTIVO", typeof(string));
    
            // The type given in the null branch matches the argument's underlying type, here short
            // for CMA_VIA. A missing value therefore reaches the procedure with the same parameter
            // type as a present one.
            var cMA_VIAParameter = cMA_VIA.HasValue ?
                new ObjectParameter("CMA_VIA", cMA_VIA) :
                new ObjectParameter("CMA_VIA", typeof(short));
    
            var cMA_INDIDParameter = cMA_INDID.HasValue ?
                new ObjectParameter("CMA_INDID", cMA_INDID) :
                new ObjectParameter("CMA_INDID", typeof(System.Guid));
    
            var cMA_ENTIDParameter = cMA_ENTID.HasValue ?
                new ObjectParameter("CMA_ENTID", cMA_ENTID) :
                new ObjectParameter("CMA_ENTID", typeof(System.Guid));
    
            // CMA_NOME, CMA_PAIS, CMA_NIF, CMA_MORADA and CMA_CODPOSTAL are each tested on their
            // own, so the procedure may receive any subset of them as NULL. No formatting or
            // trimming is applied before they are sent.
            var cMA_NOMEParameter = cMA_NOME != null ?
                new ObjectParameter("CMA_NOME", cMA_NOME) :
                new ObjectParameter("CMA_NOME", typeof(string));
    
            var cMA_PAISParameter = cMA_PAIS != null ?
                new ObjectParameter("CMA_PAIS", cMA_PAIS) :
                new ObjectParameter("CMA_PAIS", typeof(string));
    
            var cMA_NIFParameter = cMA_NIF != null ?
                new ObjectParameter("CMA_NIF", cMA_NIF) :
                new ObjectParameter("CMA_NIF", typeof(string));
    
            var cMA_MORADAParameter = cMA_MORADA != null ?
                new ObjectParameter("CMA_MORADA", cMA_MORADA) :
                new ObjectParameter("CMA_MORADA", typeof(string));
    
            var cMA_CODPOSTALParameter = cMA_CODPOSTAL != null ?
                new ObjectParameter("CMA_CODPOSTAL", cMA_CODPOSTAL) :
                new ObjectParameter("CMA_CODPOSTAL", typeof(string));
    
            // CMA_VISNUM (int) and CMA_VISSTR (string) are separate arguments. Nothing here ties
            // one to the other, so the caller decides what each carries.
            var cMA_VISNUMParameter = cMA_VISNUM.HasValue ?
                new ObjectParameter("CMA_VISNUM", cMA_VISNUM) :
                new ObjectParameter("CMA_VISNUM", typeof(int));
    
            var cMA_VISSTRParameter = cMA_VISSTR != null ?
                new ObjectParameter("CMA_VISSTR", cMA_VISSTR) :
                new ObjectParameter("CMA_VISSTR", typeof(string));
    
            // The decimal amounts from CMA_ILIQUIDO through CMA_IVAOUTROS are passed exactly as
            // received. No rounding, totalling or cross-check among them happens in this method.
            var cMA_ILIQUIDOParameter = cMA_ILIQUIDO.HasValue ?
                new ObjectParameter("CMA_ILIQUIDO", cMA_ILIQUIDO) :
                new ObjectParameter("CMA_ILIQUIDO", typeof(decimal));
    
            var cMA_DESCONTOParameter = cMA_DESCONTO.HasValue ?
                new ObjectParameter("CMA_DESCONTO", cMA_DESCONTO) :
                new ObjectParameter("CMA_DESCONTO", typeof(decimal));
    
            var cMA_IVACODREGIAOParameter = cMA_IVACODREGIAO != null ?
                new ObjectParameter("CMA_IVACODREGIAO", cMA_IVACODREGIAO) :
                new ObjectParameter("CMA_IVACODREGIAO", typeof(string));
    
            var cMA_IVAISENTOParameter = cMA_IVAISENTO.HasValue ?
                new ObjectParameter("CMA_IVAISENTO", cMA_IVAISENTO) :
                new ObjectParameter("CMA_IVAISENTO", typeof(decimal));
    
            var cMA_IVAREDUZIDOParameter = cMA_IVAREDUZIDO.HasValue ?
                new ObjectParameter("CMA_IVAREDUZIDO", cMA_IVAREDUZIDO) :
                new ObjectParameter("CMA_IVAREDUZIDO", typeof(decimal));
    
            var cMA_IVAINTERMEDIOParameter = cMA_IVAINTERMEDIO.HasValue ?
                new ObjectParameter("CMA_IVAINTERMEDIO", cMA_IVAINTERMEDIO) :
                new ObjectParameter("CMA_IVAINTERMEDIO", typeof(decimal));
    
            var cMA_IVANORMALParameter = cMA_IVANORMAL.HasValue ?
                new ObjectParameter("CMA_IVANORMAL", cMA_IVANORMAL) :
                new ObjectParameter("CMA_IVANORMAL", typeof(decimal));
    
            var cMA_IVAOUTROSParameter = cMA_IVAOUTROS.HasValue ?
                new ObjectParameter("CMA_IVAOUTROS", cMA_IVAOUTROS) :
                new ObjectParameter("CMA_IVAOUTROS", typeof(decimal));
    
            // CMA_SOFTWARECERTIFICATENUMBER, CMA_CRIPTA and CMA_KEYVERSION are forwarded as they
            // are; this method neither builds nor validates them.
            var cMA_SOFTWARECERTIFICATENUMBERParameter = cMA_SOFTWARECERTIFICATENUMBER != null ?
                new ObjectParameter("CMA_SOFTWARECERTIFICATENUMBER", cMA_SOFTWARECERTIFICATENUMBER) :
                new ObjectParameter("CMA_SOFTWARECERTIFICATENUMBER", typeof(string));
    
            var cMA_CRIPTAParameter = cMA_CRIPTA != null ?
                new ObjectParameter("CMA_CRIPTA", cMA_CRIPTA) :
                new ObjectParameter("CMA_CRIPTA", typeof(string));
    
            // CMA_KEYVERSION is an int. Zero counts as a present value and is sent as 0; only null
            // becomes NULL.
            var cMA_KEYVERSIONParameter = cMA_KEYVERSION.HasValue ?
                new ObjectParameter("CMA_KEYVERSION", cMA_KEYVERSION) :
                new ObjectParameter("CMA_KEYVERSION", typeof(int));
    
            var cMA_OBSParameter = cMA_OBS != null ?
                new ObjectParameter("CMA_OBS", cMA_OBS) :
                new ObjectParameter("CMA_OBS", typeof(string));

            // CMA_OLDNUM is a string even though CMA_NUMERO is an int, so it is forwarded as text
            // with no numeric conversion.
            var cMA_OLDNUMParameter = cMA_OLDNUM != null ?
                new ObjectParameter("CMA_OLDNUM", cMA_OLDNUM) :
                new ObjectParameter("CMA_OLDNUM", typeof(string));
    
            // ULTDATA_TDO is the only DateTime argument; a null here is sent as a DateTime-typed
            // NULL.
            var uLTDATA_TDOParameter = uLTDATA_TDO.HasValue ?
                new ObjectParameter("ULTDATA_TDO", uLTDATA_TDO) :
                new ObjectParameter("ULTDATA_TDO", typeof(System.DateTime));
    
            // VALOR_LIQUIDADO is the one argument this method has that spo_insertDocumentoMaster
            // lacks. Leaving it null sends a decimal-typed NULL rather than omitting the
            // parameter.
            var vALOR_LIQUIDADOParameter = vALOR_LIQUIDADO.HasValue ?
                new ObjectParameter("VALOR_LIQUIDADO", vALOR_LIQUIDADO) :
                new ObjectParameter("VALOR_LIQUIDADO", typeof(decimal));
    
            var vENDEDORParameter = vENDEDOR.HasValue ?
                new ObjectParameter("VENDEDOR", vENDEDOR) :
                new ObjectParameter("VENDEDOR", typeof(System.Guid));
    
            var cONFIG_NUMERACAOParameter = cONFIG_NUMERACAO != null ?
                new ObjectParameter("CONFIG_NUMERACAO", cONFIG_NUMERACAO) :
                new ObjectParameter("CONFIG_NUMERACAO", typeof(string));
    
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));
    
            // DbContext exposes its ObjectContext only through an explicit IObjectContextAdapter
            // implementation, hence the cast. ExecuteFunction runs the named function import with
            // all 33 parameters and returns an ObjectResult, which can be enumerated only once.
            // Materialize it, for example with ToList, if the rows are needed more than once.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertDocumentoFactura_Result>("spo_insertDocumentoFactura", cMA_EMPIDParameter, cMA_CENTROParameter, cMA_CODTDParameter, cMA_NUMEROParameter, cMA_MOTIVOParameter, cMA_VIAParameter, cMA_INDIDParameter, cMA_ENTIDParameter, cMA_NOMEParameter, cMA_PAISParameter, cMA_NIFParameter, cMA_MORADAParameter, cMA_CODPOSTALParameter, cMA_VISNUMParameter, cMA_VISSTRParameter, cMA_ILIQUIDOParameter, cMA_DESCONTOParameter, cMA_IVACODREGIAOParameter, cMA_IVAISENTOParameter, cMA_IVAREDUZIDOParameter, cMA_IVAINTERMEDIOParameter, cMA_IVANORMALParameter, cMA_IVAOUTROSParameter, cMA_SOFTWARECERTIFICATENUMBERParameter, cMA_CRIPTAParameter, cMA_KEYVERSIONParameter, cMA_OBSParameter, cMA_OLDNUMParameter, uLTDATA_TDOParameter, vALOR_LIQUIDADOParameter, vENDEDORParameter, cONFIG_NUMERACAOParameter, iDUSERParameter);
        }
    
        /// <summary>
        /// Runs spo_insertDocumentoIVA with ten value arguments built as above, plus dIVA_ID, which
        /// the caller constructs and which reaches ExecuteFunction unchanged. Because it is not
        /// wrapped, its name and type must already match the function import. When that parameter
        /// is an output parameter, EF fills its Value only after the returned result has been read
        /// through, so reading it earlier does not see the procedure's value.
        /// </summary>
        public virtual ObjectResult<spo_insertDocumentoIVA_Result> spo_insertDocumentoIVA(Nullable<int> dIVA_EMPID, string dIVA_CENTRO, string dIVA_CODTD, Nullable<int> dIVA_NUMERO, Nullable<int> dIVA_IVACOD, string dIVA_CODREGIAO, string dIVA_CODTAXA, Nullable<decimal> dIVA_PERCIVA, Nullable<decimal> dIVA_INCIDENCIA, Nullable<decimal> dIVA_VALORIVA, ObjectParameter dIVA_ID)
        {
            // DIVA_EMPID, DIVA_CENTRO, DIVA_CODTD and DIVA_NUMERO have the same types as the first
            // four CMA_ arguments of the other two methods (int, string, string, int). The same
            // four values can therefore be passed to both kinds of call.
            var dIVA_EMPIDParameter = dIVA_EMPID.HasValue ?
                new ObjectParameter("DIVA_EMPID", dIVA_EMPID) :
                new ObjectParameter("DIVA_EMPID", typeof(int));
    
            var dIVA_CENTROParameter = dIVA_CENTRO != null ?
                new ObjectParameter("DIVA_CENTRO", dIVA_CENTRO) :
                new ObjectParameter("DIVA_CENTRO", typeof(string));
    
            var dIVA_CODTDParameter = dIVA_CODTD != null ?
                new ObjectParameter("DIVA_CODTD", dIVA_CODTD) :
                new ObjectParameter("DIVA_CODTD", typeof(string));
    
            var dIVA_NUMEROParameter = dIVA_NUMERO.HasValue ?
                new ObjectParameter("DIVA_NUMERO", dIVA_NUMERO) :
                new ObjectParameter("DIVA_NUMERO", typeof(int));
    
            // DIVA_IVACOD is an int, while DIVA_CODREGIAO and DIVA_CODTAXA are strings. Each falls
            // back to a typed NULL independently, so any mix of present and missing values reaches
            // the procedure.
            var dIVA_IVACODParameter = dIVA_IVACOD.HasValue ?
                new ObjectParameter("DIVA_IVACOD", dIVA_IVACOD) :
                new ObjectParameter("DIVA_IVACOD", typeof(int));
    
            var dIVA_CODREGIAOParameter = dIVA_CODREGIAO != null ?
                new ObjectParameter("DIVA_CODREGIAO", dIVA_CODREGIAO) :
                new ObjectParameter("DIVA_CODREGIAO", typeof(string));
    
            var dIVA_CODTAXAParameter = dIVA_CODTAXA != null ?
                new ObjectParameter("DIVA_CODTAXA", dIVA_CODTAXA) :
                new ObjectParameter("DIVA_CODTAXA", typeof(string));
    
            // DIVA_PERCIVA, DIVA_INCIDENCIA and DIVA_VALORIVA are sent as separate values, and
            // this method derives none of them from the others. Whatever the caller passes for
            // each reaches the procedure as is, or as NULL when missing.
            var dIVA_PERCIVAParameter = dIVA_PERCIVA.HasValue ?
                new ObjectParameter("DIVA_PERCIVA", dIVA_PERCIVA) :
                new ObjectParameter("DIVA_PERCIVA", typeof(decimal));
    
            var dIVA_INCIDENCIAParameter = dIVA_INCIDENCIA.HasValue ?
                new ObjectParameter("DIVA_INCIDENCIA", dIVA_INCIDENCIA) :
                new ObjectParameter("DIVA_INCIDENCIA", typeof(decimal));
    
            var dIVA_VALORIVAParameter = dIVA_VALORIVA.HasValue ?
                new ObjectParameter("DIVA_VALORIVA", dIVA_VALORIVA) :
                new ObjectParameter("DIVA_VALORIVA", typeof(decimal));
    
            // The caller's dIVA_ID object goes last, after the ten parameters built here. Since
            // ObjectParameter is a reference type, the instance the caller holds is the one EF
            // uses during the call, so any value EF assigns to it is visible through the caller's
            // reference.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertDocumentoIVA_Result>("spo_insertDocumentoIVA", dIVA_EMPIDParameter, dIVA_CENTROParameter, dIVA_CODTDParameter, dIVA_NUMEROParameter, dIVA_IVACODParameter, dIVA_CODREGIAOParameter, dIVA_CODTAXAParameter, dIVA_PERCIVAParameter, dIVA_INCIDENCIAParameter, dIVA_VALORIVAParameter, dIVA_ID);
        }
    
        /// <summary>
        /// Runs spo_insertDocumentoMaster with 32 parameters, which is the Factura argument list
        /// without VALOR_LIQUIDADO. Every other name, type and position matches
        /// spo_insertDocumentoFactura, and both methods build those parameters identically.
        /// </summary>
        public virtual ObjectResult<spo_insertDocumentoMaster_Result> spo_insertDocumentoMaster(Nullable<int> cMA_EMPID, string cMA_CENTRO, string cMA_CODTD, Nullable<int> cMA_NUMERO, string cMA_MOTIVO, Nullable<short> cMA_VIA, Nullable<System.Guid> cMA_INDID, Nullable<System.Guid> cMA_ENTID, string cMA_NOME, string cMA_PAIS, string cMA_NIF, string cMA_MORADA, string cMA_CODPOSTAL, Nullable<int> cMA_VISNUM, string cMA_VISSTR, Nullable<decimal> cMA_ILIQUIDO, Nullable<decimal> cMA_DESCONTO, string cMA_IVACODREGIAO, Nullable<decimal> cMA_IVAISENTO, Nullable<decimal> cMA_IVAREDUZIDO, Nullable<decimal> cMA_IVAINTERMEDIO, Nullable<decimal> cMA_IVANORMAL, Nullable<decimal> cMA_IVAOUTROS, string cMA_SOFTWARECERTIFICATENUMBER, string cMA_CRIPTA, Nullable<int> cMA_KEYVERSION, string cMA_OBS, string cMA_OLDNUM, Nullable<System.DateTime> uLTDATA_TDO, Nullable<System.Guid> vENDEDOR, string cONFIG_NUMERACAO, Nullable<System.Guid> iDUSER)
        {
            // As in spo_insertDocumentoFactura, a missing value becomes a parameter built from the
            // type alone. EF passes NULL for it instead of dropping it, so every one of the 32
            // parameters is always sent.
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
    
            var cMA_MOTIVOParameter = cMA_MOTIVO != null ?
                new ObjectParameter("CMA_MOTIVO", cMA_MOTIVO) :
                new ObjectParameter("CMA_MOTIVO", typeof(string));
    
            // CMA_VIA is the only short argument; its C# type already limits what can reach the
            // procedure to the short range.
            var cMA_VIAParameter = cMA_VIA.HasValue ?
                new ObjectParameter("CMA_VIA", cMA_VIA) :
                new ObjectParameter("CMA_VIA", typeof(short));
    
            var cMA_INDIDParameter = cMA_INDID.HasValue ?
                new ObjectParameter("CMA_INDID", cMA_INDID) :
                new ObjectParameter("CMA_INDID", typeof(System.Guid));
    
            var cMA_ENTIDParameter = cMA_ENTID.HasValue ?
                new ObjectParameter("CMA_ENTID", cMA_ENTID) :
                new ObjectParameter("CMA_ENTID", typeof(System.Guid));
    
            var cMA_NOMEParameter = cMA_NOME != null ?
                new ObjectParameter("CMA_NOME", cMA_NOME) :
                new ObjectParameter("CMA_NOME", typeof(string));
    
            var cMA_PAISParameter = cMA_PAIS != null ?
                new ObjectParameter("CMA_PAIS", cMA_PAIS) :
                new ObjectParameter("CMA_PAIS", typeof(string));
    
            var cMA_NIFParameter = cMA_NIF != null ?
                new ObjectParameter("CMA_NIF", cMA_NIF) :
                new ObjectParameter("CMA_NIF", typeof(string));
    
            var cMA_MORADAParameter = cMA_MORADA != null ?
                new ObjectParameter("CMA_MORADA", cMA_MORADA) :
                new ObjectParameter("CMA_MORADA", typeof(string));
    
            var cMA_CODPOSTALParameter = cMA_CODPOSTAL != null ?
                new ObjectParameter("CMA_CODPOSTAL", cMA_CODPOSTAL) :
                new ObjectParameter("CMA_CODPOSTAL", typeof(string));
    
            var cMA_VISNUMParameter = cMA_VISNUM.HasValue ?
                new ObjectParameter("CMA_VISNUM", cMA_VISNUM) :
                new ObjectParameter("CMA_VISNUM", typeof(int));
    
            var cMA_VISSTRParameter = cMA_VISSTR != null ?
                new ObjectParameter("CMA_VISSTR", cMA_VISSTR) :
                new ObjectParameter("CMA_VISSTR", typeof(string));
    
            // CMA_ILIQUIDO and CMA_DESCONTO are independent arguments; the method neither
            // subtracts one from the other nor compares them.
            var cMA_ILIQUIDOParameter = cMA_ILIQUIDO.HasValue ?
                new ObjectParameter("CMA_ILIQUIDO", cMA_ILIQUIDO) :
                new ObjectParameter("CMA_ILIQUIDO", typeof(decimal));
    
            var cMA_DESCONTOParameter = cMA_DESCONTO.HasValue ?
                new ObjectParameter("CMA_DESCONTO", cMA_DESCONTO) :
                new ObjectParameter("CMA_DESCONTO", typeof(decimal));
    
            var cMA_IVACODREGIAOParameter = cMA_IVACODREGIAO != null ?
                new ObjectParameter("CMA_IVACODREGIAO", cMA_IVACODREGIAO) :
                new ObjectParameter("CMA_IVACODREGIAO", typeof(string));
    
            var cMA_IVAISENTOParameter = cMA_IVAISENTO.HasValue ?
                new ObjectParameter("CMA_IVAISENTO", cMA_IVAISENTO) :
                new ObjectParameter("CMA_IVAISENTO", typeof(decimal));
    
            var cMA_IVAREDUZIDOParameter = cMA_IVAREDUZIDO.HasValue ?
                new ObjectParameter("CMA_IVAREDUZIDO", cMA_IVAREDUZIDO) :
                new ObjectParameter("CMA_IVAREDUZIDO", typeof(decimal));
    
            var cMA_IVAINTERMEDIOParameter = cMA_IVAINTERMEDIO.HasValue ?
                new ObjectParameter("CMA_IVAINTERMEDIO", cMA_IVAINTERMEDIO) :
                new ObjectParameter("CMA_IVAINTERMEDIO", typeof(decimal));
    
            var cMA_IVANORMALParameter = cMA_IVANORMAL.HasValue ?
                new ObjectParameter("CMA_IVANORMAL", cMA_IVANORMAL) :
                new ObjectParameter("CMA_IVANORMAL", typeof(decimal));
    
            var cMA_IVAOUTROSParameter = cMA_IVAOUTROS.HasValue ?
                new ObjectParameter("CMA_IVAOUTROS", cMA_IVAOUTROS) :
                new ObjectParameter("CMA_IVAOUTROS", typeof(decimal));
    
            var cMA_SOFTWARECERTIFICATENUMBERParameter = cMA_SOFTWARECERTIFICATENUMBER != null ?
                new ObjectParameter("CMA_SOFTWARECERTIFICATENUMBER", cMA_SOFTWARECERTIFICATENUMBER) :
                new ObjectParameter("CMA_SOFTWARECERTIFICATENUMBER", typeof(string));
    
            var cMA_CRIPTAParameter = cMA_CRIPTA != null ?
                new ObjectParameter("CMA_CRIPTA", cMA_CRIPTA) :
                new ObjectParameter("CMA_CRIPTA", typeof(string));
    
            var cMA_KEYVERSIONParameter = cMA_KEYVERSION.HasValue ?
                new ObjectParameter("CMA_KEYVERSION", cMA_KEYVERSION) :
                new ObjectParameter("CMA_KEYVERSION", typeof(int));
    
            // CMA_OBS and CMA_OLDNUM are strings forwarded unchanged, with no length check in this
            // method.
            var cMA_OBSParameter = cMA_OBS != null ?
                new ObjectParameter("CMA_OBS", cMA_OBS) :
                new ObjectParameter("CMA_OBS", typeof(string));
    
            var cMA_OLDNUMParameter = cMA_OLDNUM != null ?
                new ObjectParameter("CMA_OLDNUM", cMA_OLDNUM) :
                new ObjectParameter("CMA_OLDNUM", typeof(string));
    
            var uLTDATA_TDOParameter = uLTDATA_TDO.HasValue ?
                new ObjectParameter("ULTDATA_TDO", uLTDATA_TDO) :
                new ObjectParameter("ULTDATA_TDO", typeof(System.DateTime));
    
            // Unlike in spo_insertDocumentoFactura, VENDEDOR follows ULTDATA_TDO directly, because
            // this call has no VALOR_LIQUIDADO parameter.
            var vENDEDORParameter = vENDEDOR.HasValue ?
                new ObjectParameter("VENDEDOR", vENDEDOR) :
                new ObjectParameter("VENDEDOR", typeof(System.Guid));
    
            var cONFIG_NUMERACAOParameter = cONFIG_NUMERACAO != null ?
                new ObjectParameter("CONFIG_NUMERACAO", cONFIG_NUMERACAO) :
                new ObjectParameter("CONFIG_NUMERACAO", typeof(string));
    
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(System.Guid));
    
            // Same call shape as in spo_insertDocumentoFactura, with the result typed as
            // spo_insertDocumentoMaster_Result. The ObjectResult is again single-pass, and
            // disposing it when done releases the underlying data reader.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_insertDocumentoMaster_Result>("spo_insertDocumentoMaster", cMA_EMPIDParameter, cMA_CENTROParameter, cMA_CODTDParameter, cMA_NUMEROParameter, cMA_MOTIVOParameter, cMA_VIAParameter, cMA_INDIDParameter, cMA_ENTIDParameter, cMA_NOMEParameter, cMA_PAISParameter, cMA_NIFParameter, cMA_MORADAParameter, cMA_CODPOSTALParameter, cMA_VISNUMParameter, cMA_VISSTRParameter, cMA_ILIQUIDOParameter, cMA_DESCONTOParameter, cMA_IVACODREGIAOParameter, cMA_IVAISENTOParameter, cMA_IVAREDUZIDOParameter, cMA_IVAINTERMEDIOParameter, cMA_IVANORMALParameter, cMA_IVAOUTROSParameter, cMA_SOFTWARECERTIFICATENUMBERParameter, cMA_CRIPTAParameter, cMA_KEYVERSIONParameter, cMA_OBSParameter, cMA_OLDNUMParameter, uLTDATA_TDOParameter, vENDEDORParameter, cONFIG_NUMERACAOParameter, iDUSERParameter);
        }
    }
}
