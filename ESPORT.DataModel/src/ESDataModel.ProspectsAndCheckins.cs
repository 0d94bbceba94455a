/*
 * Adds to the ESDataModel context a set of thin wrappers, each calling one database function
 * import through the underlying ObjectContext. Every wrapper follows the same path: each argument
 * becomes a named ObjectParameter, and all of them go to ExecuteFunction in a single call. A null
 * argument becomes a typed parameter that carries no value. The int-returning wrappers pass back
 * what ExecuteFunction returns for an import without a result type, while the two generic ones
 * hand back an ObjectResult for the caller to read. Output values come back only through the
 * ObjectParameter instances the caller supplies for iDPROSPECT, mOV_ID and dtConfChk, and no
 * wrapper calls another or keeps state between calls.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using ESPORT.Enums;

namespace ESPORT.DataModel
{
    public partial class ESDataModel : DbContext
    {
        
        /// <summary>
        /// Calls spo_insertProspect with thirty-nine input values plus the caller-supplied
        /// iDPROSPECT output parameter. It returns the integer that ExecuteFunction yields for a
        /// function import with no result type, which the library documents as the number of rows
        /// affected. The caller must build iDPROSPECT with the name and type the import declares,
        /// and reads its Value after this method returns.
        /// </summary>
        public virtual int spo_insertProspect(Guid? idUser, string idCentro, Guid? consultor, string nome, string sexo, DateTime? dataNasc, string telemovel1, string telemovel2, long? facebookId, string email1, string email2, int? formaEntrada, Guid? promocao, string redeSocial, Guid? refindpro, Guid? refindind, Guid? refentpro, Guid? refentent, string entidade, string entidadeNif, bool? pratDesp, int? pratDespTempo, string pratDespForma, string disc, int? dorId, int? estado, DateTime? ultContacto, bool? marcaProximo, string formaComunicacao, DateTime? proximoContacto, string notas, string pais, string ncont, string uri, string utm_source, string utm_medium, string utm_campaign, string utm_term, string utm_content, ObjectParameter iDPROSPECT)
        {
            // A nullable argument that has a value is boxed as its plain underlying type, so the
            // parameter's type is taken from the value. Without a value, the typeof(Guid) overload
            // creates a Guid-typed parameter with no value, which reaches the database as null.
            // Example: idUser = null gives an IdUser parameter of type Guid with no value, while a
            // real Guid gives IdUser carrying that Guid.
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(Guid));

            // Reference-type arguments are tested only against null, so any non-null string,
            // including an empty one, is sent exactly as given. Only idCentro = null becomes a
            // string-typed parameter with no value.
            var idCentroParameter = idCentro != null ?
                new ObjectParameter("idCentro", idCentro) :
                new ObjectParameter("idCentro", typeof(string));

            var consultorParameter = consultor.HasValue ?
                new ObjectParameter("consultor", consultor) :
                new ObjectParameter("consultor", typeof(Guid));

            // The first argument to each ObjectParameter is the parameter name declared by the
            // function import, and it must keep matching that declaration. Casing differs between
            // wrappers, such as IdUser here and IDUSER in spo_deleteCACheckin, so each name
            // follows its own import rather than a shared convention.
            var nomeParameter = nome != null ?
                new ObjectParameter("nome", nome) :
                new ObjectParameter("nome", typeof(string));

            var sexoParameter = sexo != null ?
                new ObjectParameter("sexo", sexo) :
                new ObjectParameter("sexo", typeof(string));

            // The same rule holds for DateTime: a missing dataNasc becomes a DateTime-typed
            // parameter with no value, not DateTime.MinValue or any default date. ultContacto and
            // proximoContacto below behave the same way.
            var dataNascParameter = dataNasc.HasValue ?
                new ObjectParameter("dataNasc", dataNasc) :
                new ObjectParameter("dataNasc", typeof(DateTime));

            var telemovel1Parameter = telemovel1 != null ?
                new ObjectParameter("telemovel1", telemovel1) :
                new ObjectParameter("telemovel1", typeof(string));

            var telemovel2Parameter = telemovel2 != null ?
                new ObjectParameter("telemovel2", telemovel2) :
                new ObjectParameter("telemovel2", typeof(string));

            // facebookId is a long, so the empty case declares typeof(long) to keep the null
            // parameter's type in line with the value case.
            var facebookIdParameter = facebookId.HasValue ?
                new ObjectParameter("facebookId", facebookId) :
                new ObjectParameter("facebookId", typeof(long));

            var email1Parameter = email1 != null ?
                new ObjectParameter("email1", email1) :
                new ObjectParameter("email1", typeof(string));

            var email2Parameter = email2 != null ?
                new ObjectParameter("email2", email2) :
                new ObjectParameter("email2", typeof(string));

            // Zero is a value, not a missing input: formaEntrada = 0 is sent as 0, and only a null
            // formaEntrada is sent without a value. The same holds for pratDespTempo, dorId and
            // estado.
            var formaEntradaParameter = formaEntrada.HasValue ?
                new ObjectParameter("formaEntrada", formaEntrada) :
                new ObjectParameter("formaEntrada", typeof(int));

            var promocaoParameter = promocao.HasValue ?
                new ObjectParameter("promocao", promocao) :
                new ObjectParameter("promocao", typeof(Guid));

            var redeSocialParameter = redeSocial != null ?
                new ObjectParameter("redeSocial", redeSocial) :
                new ObjectParameter("redeSocial", typeof(string));

            var refindproParameter = refindpro.HasValue ?
                new ObjectParameter("refindpro", refindpro) :
                new ObjectParameter("refindpro", typeof(Guid));

            var refindindParameter = refindind.HasValue ?
                new ObjectParameter("refindind", refindind) :
                new ObjectParameter("refindind", typeof(Guid));

            var refentproParameter = refentpro.HasValue ?
                new ObjectParameter("refentpro", refentpro) :
                new ObjectParameter("refentpro", typeof(Guid));

            var refententParameter = refentent.HasValue ?
                new ObjectParameter("refentent", refentent) :
                new ObjectParameter("refentent", typeof(Guid));

            var entidadeParameter = entidade != null ?
                new ObjectParameter("entidade", entidade) :
                new ObjectParameter("entidade", typeof(string));

            var entidadeNifParameter = entidadeNif != null ?
                new ObjectParameter("entidadeNif", entidadeNif) :
                new ObjectParameter("entidadeNif", typeof(string));

            // pratDesp and marcaProximo are tri-state: true, false and null are three distinct
            // inputs. Only null becomes a bool-typed parameter with no value, so false is still
            // sent as false.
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

            var estadoParameter = estado.HasValue ?
                new ObjectParameter("estado", estado) :
                new ObjectParameter("estado", typeof(int));

            var ultContactoParameter = ultContacto.HasValue ?
                new ObjectParameter("ultContacto", ultContacto) :
                new ObjectParameter("ultContacto", typeof(DateTime));

            var marcaProximoParameter = marcaProximo.HasValue ?
                new ObjectParameter("marcaProximo", marcaProximo) :
                new ObjectParameter("marcaProximo", typeof(bool));

            var formaComunicacaoParameter = formaComunicacao != null ?
                new ObjectParameter("formaComunicacao", formaComunicacao) :
                new ObjectParameter("formaComunicacao", typeof(string));

            var proximoContactoParameter = proximoContacto.HasValue ?
                new ObjectParameter("proximoContacto", proximoContacto) :
                new ObjectParameter("proximoContacto", typeof(DateTime));

            var notasParameter = notas != null ?
                new ObjectParameter("notas", notas) :
                new ObjectParameter("notas", typeof(string));

            var paisParameter = pais != null ?
                new ObjectParameter("pais", pais) :
                new ObjectParameter("pais", typeof(string));

            var ncontParameter = ncont != null ?
                new ObjectParameter("ncont", ncont) :
                new ObjectParameter("ncont", typeof(string));

            var uriParameter = uri != null ?
                new ObjectParameter("uri", uri) :
                new ObjectParameter("uri", typeof(string));

            var utm_sourceParameter = utm_source != null ?
                new ObjectParameter("utm_source", utm_source) :
                new ObjectParameter("utm_source", typeof(string));

            var utm_mediumParameter = utm_medium != null ?
                new ObjectParameter("utm_medium", utm_medium) :
                new ObjectParameter("utm_medium", typeof(string));

            var utm_campaignParameter = utm_campaign != null ?
                new ObjectParameter("utm_campaign", utm_campaign) :
                new ObjectParameter("utm_campaign", typeof(string));

            var utm_termParameter = utm_term != null ?
                new ObjectParameter("utm_term", utm_term) :
                new ObjectParameter("utm_term", typeof(string));

            var utm_contentParameter = utm_content != null ?
                new ObjectParameter("utm_content", utm_content) :
                new ObjectParameter("utm_content", typeof(string));

            // Reaches ExecuteFunction through the IObjectContextAdapter view of this DbContext,
            // because ExecuteFunction belongs to ObjectContext, not DbContext. The call runs
            // synchronously, nothing here catches exceptions, and so any database error surfaces
            // to the caller unchanged.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_insertProspect", idUserParameter, idCentroParameter, consultorParameter, nomeParameter, sexoParameter, dataNascParameter, telemovel1Parameter, telemovel2Parameter, facebookIdParameter, email1Parameter, email2Parameter, formaEntradaParameter, promocaoParameter, redeSocialParameter, refindproParameter, refindindParameter, refentproParameter, refententParameter, entidadeParameter, entidadeNifParameter, pratDespParameter, pratDespTempoParameter, pratDespFormaParameter, discParameter, dorIdParameter, estadoParameter, ultContactoParameter, marcaProximoParameter, formaComunicacaoParameter, proximoContactoParameter, notasParameter, paisParameter, ncontParameter, uriParameter, utm_sourceParameter, utm_mediumParameter, utm_campaignParameter, utm_termParameter, utm_contentParameter, iDPROSPECT);
        }

        /// <summary>
        /// Calls spo_selectInscricaoHorariosDetalheTodos with seven optional inputs and returns its
        /// rows as spo_selectInscricaoHorariosDetalheTodos_Result objects. A null input is sent as
        /// a typed null, so what a missing INS_ID, CEN_ID, PRO_ID, TAX_ID, TAX_UNIDUT, DATAINI or
        /// DATAFIM means for the rows is decided in the database, not here.
        /// </summary>
        public virtual ObjectResult<spo_selectInscricaoHorariosDetalheTodos_Result> spo_selectInscricaoHorariosDetalheTodos(Guid? iNS_ID, string cEN_ID, Guid? pRO_ID, Guid? tAX_ID, string tAX_UNIDUT, DateTime? dATAINI, DateTime? dATAFIM)
        {
            // INS_ID follows the same Guid rule as in the other wrappers, with its own parameter
            // object built for this call only.
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(Guid));

            var cEN_IDParameter = cEN_ID != null ?
                new ObjectParameter("CEN_ID", cEN_ID) :
                new ObjectParameter("CEN_ID", typeof(string));

            var pRO_IDParameter = pRO_ID.HasValue ?
                new ObjectParameter("PRO_ID", pRO_ID) :
                new ObjectParameter("PRO_ID", typeof(Guid));

            var tAX_IDParameter = tAX_ID.HasValue ?
                new ObjectParameter("TAX_ID", tAX_ID) :
                new ObjectParameter("TAX_ID", typeof(Guid));

            var tAX_UNIDUTParameter = tAX_UNIDUT != null ?
                new ObjectParameter("TAX_UNIDUT", tAX_UNIDUT) :
                new ObjectParameter("TAX_UNIDUT", typeof(string));

            // DATAINI and DATAFIM are passed through as given. Nothing here checks their order or
            // strips the time part, so DATAINI later than DATAFIM still reaches the database
            // unchanged.
            var dATAINIParameter = dATAINI.HasValue ?
                new ObjectParameter("DATAINI", dATAINI) :
                new ObjectParameter("DATAINI", typeof(DateTime));

            var dATAFIMParameter = dATAFIM.HasValue ?
                new ObjectParameter("DATAFIM", dATAFIM) :
                new ObjectParameter("DATAFIM", typeof(DateTime));

            // The generic ExecuteFunction returns an ObjectResult, which the library allows to be
            // enumerated only once. A caller that needs the rows twice must first copy them, for
            // example with ToList.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<spo_selectInscricaoHorariosDetalheTodos_Result>("spo_selectInscricaoHorariosDetalheTodos", iNS_IDParameter, cEN_IDParameter, pRO_IDParameter, tAX_IDParameter, tAX_UNIDUTParameter, dATAINIParameter, dATAFIMParameter);
        }

        /// <summary>
        /// Calls spo_deleteCACheckin with seven optional inputs and returns what ExecuteFunction
        /// reports for an import without a result type. No output parameter is taken, so the caller
        /// gets back only that integer or an exception.
        /// </summary>
        public virtual int spo_deleteCACheckin(Guid? iDUSER, Guid? mOV_ID, Guid? iNS_ID, DateTime? mOV_DATA, short? mOV_CHECKIN, string mOV_DMSGCOD, string mOV_SENTIDO)
        {
            var iDUSERParameter = iDUSER.HasValue ?
                new ObjectParameter("IDUSER", iDUSER) :
                new ObjectParameter("IDUSER", typeof(Guid));

            // MOV_ID and INS_ID are both nullable Guids here. Either may be null, and nothing in
            // this method requires at least one of them to be set.
            var mOV_IDParameter = mOV_ID.HasValue ?
                new ObjectParameter("MOV_ID", mOV_ID) :
                new ObjectParameter("MOV_ID", typeof(Guid));

            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(Guid));

            var mOV_DATAParameter = mOV_DATA.HasValue ?
                new ObjectParameter("MOV_DATA", mOV_DATA) :
                new ObjectParameter("MOV_DATA", typeof(DateTime));

            // MOV_CHECKIN is a short, so the empty case declares typeof(short). A value such as 1
            // is boxed as a short and keeps that type rather than widening to int.
            var mOV_CHECKINParameter = mOV_CHECKIN.HasValue ?
                new ObjectParameter("MOV_CHECKIN", mOV_CHECKIN) :
                new ObjectParameter("MOV_CHECKIN", typeof(short));

            var mOV_DMSGCODParameter = mOV_DMSGCOD != null ?
                new ObjectParameter("MOV_DMSGCOD", mOV_DMSGCOD) :
                new ObjectParameter("MOV_DMSGCOD", typeof(string));

            var mOV_SENTIDOParameter = mOV_SENTIDO != null ?
                new ObjectParameter("MOV_SENTIDO", mOV_SENTIDO) :
                new ObjectParameter("MOV_SENTIDO", typeof(string));

            // All seven parameters are passed together, so the procedure receives every one of
            // them on each call, including those sent without a value.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_deleteCACheckin", iDUSERParameter, mOV_IDParameter, iNS_IDParameter, mOV_DATAParameter, mOV_CHECKINParameter, mOV_DMSGCODParameter, mOV_SENTIDOParameter);
        }

        /// <summary>
        /// Calls spo_insertIndividuoCheckin with thirty-one inputs and two caller-owned output
        /// parameters, mOV_ID and dtConfChk. It returns the import's rows as nullable ints, so any
        /// row may hold null.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> spo_insertIndividuoCheckin(Guid? iNS_ID, int? mOV_CARNUMERO, Guid? mOV_INDID, DateTime? mOV_DATA, string mOV_DMSGCOD, int? mOV_SCAIDENTITY, int? mOV_DISID, string mOV_SENTIDO, string mOV_CENID, Guid? mOV_CPRID, Guid? mOV_HOMID, Guid? mOV_HODID, int? mOV_DURACAO, Guid? mOV_PROFID, bool? mOV_MANUAL, decimal? mOV_EMDIVIDA, decimal? mOV_SESSSALDO, decimal? mOV_SESSCONSUMO, decimal? mOV_ULSALDO, decimal? mOV_ULCONSUMO, int? mOV_PONSALDO, int? mOV_PONCONSUMO, bool? mOV_SDD, bool? mOV_EMPRESA, string mOV_MOTIVO, int? mOV_MSGDISID, Guid? mOV_OPINSERT, string tAX_UNIDUT, bool? tAX_CONFIRMAPRO, bool? sELFSERVICE, short? mOV_REGONLINE, ObjectParameter mOV_ID, ObjectParameter dtConfChk)
        {
            var iNS_IDParameter = iNS_ID.HasValue ?
                new ObjectParameter("INS_ID", iNS_ID) :
                new ObjectParameter("INS_ID", typeof(Guid));

            var mOV_CARNUMEROParameter = mOV_CARNUMERO.HasValue ?
                new ObjectParameter("MOV_CARNUMERO", mOV_CARNUMERO) :
                new ObjectParameter("MOV_CARNUMERO", typeof(int));

            // MOV_INDID and INS_ID are separate Guid inputs, each turned into its own parameter
            // with the same null rule.
            var mOV_INDIDParameter = mOV_INDID.HasValue ?
                new ObjectParameter("MOV_INDID", mOV_INDID) :
                new ObjectParameter("MOV_INDID", typeof(Guid));

            var mOV_DATAParameter = mOV_DATA.HasValue ?
                new ObjectParameter("MOV_DATA", mOV_DATA) :
                new ObjectParameter("MOV_DATA", typeof(DateTime));

            // MOV_DMSGCOD, MOV_SENTIDO, MOV_CENID and MOV_MOTIVO follow the string rule: any
            // non-null string is sent as is, and only null becomes a typed string parameter
            // without a value.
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
                new ObjectParameter("MOV_CPRID", typeof(Guid));

            var mOV_HOMIDParameter = mOV_HOMID.HasValue ?
                new ObjectParameter("MOV_HOMID", mOV_HOMID) :
                new ObjectParameter("MOV_HOMID", typeof(Guid));

            var mOV_HODIDParameter = mOV_HODID.HasValue ?
                new ObjectParameter("MOV_HODID", mOV_HODID) :
                new ObjectParameter("MOV_HODID", typeof(Guid));

            var mOV_DURACAOParameter = mOV_DURACAO.HasValue ?
                new ObjectParameter("MOV_DURACAO", mOV_DURACAO) :
                new ObjectParameter("MOV_DURACAO", typeof(int));

            var mOV_PROFIDParameter = mOV_PROFID.HasValue ?
                new ObjectParameter("MOV_PROFID", mOV_PROFID) :
                new ObjectParameter("MOV_PROFID", typeof(Guid));

            var mOV_MANUALParameter = mOV_MANUAL.HasValue ?
                new ObjectParameter("MOV_MANUAL", mOV_MANUAL) :
                new ObjectParameter("MOV_MANUAL", typeof(bool));

            // The five decimal inputs from MOV_EMDIVIDA to MOV_ULCONSUMO are handed over as
            // decimal values with no conversion here. A value of 0m counts as present and is sent
            // as zero; only null becomes a decimal-typed parameter with no value.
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

            // MOV_PONSALDO and MOV_PONCONSUMO are ints, unlike the decimal amounts above, so their
            // empty case declares typeof(int).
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

            var mOV_MOTIVOParameter = mOV_MOTIVO != null ?
                new ObjectParameter("MOV_MOTIVO", mOV_MOTIVO) :
                new ObjectParameter("MOV_MOTIVO", typeof(string));

            var mOV_MSGDISIDParameter = mOV_MSGDISID.HasValue ?
                new ObjectParameter("MOV_MSGDISID", mOV_MSGDISID) :
                new ObjectParameter("MOV_MSGDISID", typeof(int));

            var mOV_OPINSERTParameter = mOV_OPINSERT.HasValue ?
                new ObjectParameter("MOV_OPINSERT", mOV_OPINSERT) :
                new ObjectParameter("MOV_OPINSERT", typeof(Guid));

            // TAX_UNIDUT is built the same way as in spo_selectInscricaoHorariosDetalheTodos, but
            // as a separate object. Each wrapper creates fresh ObjectParameter instances on every
            // call and never shares them between wrappers or calls.
            var tAX_UNIDUTParameter = tAX_UNIDUT != null ?
                new ObjectParameter("TAX_UNIDUT", tAX_UNIDUT) :
                new ObjectParameter("TAX_UNIDUT", typeof(string));

            // TAX_CONFIRMAPRO and SELFSERVICE are tri-state like the other bools: false is sent as
            // false, and only null is sent without a value.
            var tAX_CONFIRMAPROParameter = tAX_CONFIRMAPRO.HasValue ?
                new ObjectParameter("TAX_CONFIRMAPRO", tAX_CONFIRMAPRO) :
                new ObjectParameter("TAX_CONFIRMAPRO", typeof(bool));

            var sELFSERVICEParameter = sELFSERVICE.HasValue ?
                new ObjectParameter("SELFSERVICE", sELFSERVICE) :
                new ObjectParameter("SELFSERVICE", typeof(bool));

            // MOV_REGONLINE is a short like MOV_CHECKIN in spo_deleteCACheckin, so its empty case
            // likewise declares typeof(short).
            var mOV_REGONLINEParameter = mOV_REGONLINE.HasValue ?
                new ObjectParameter("MOV_REGONLINE", mOV_REGONLINE) :
                new ObjectParameter("MOV_REGONLINE", typeof(short));

            // With the generic ExecuteFunction, output values are written into mOV_ID and
            // dtConfChk only once the returned ObjectResult has been read to its end. A caller
            // must enumerate the result fully before reading either Value; read straight after
            // this method returns, they can still be unset.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("spo_insertIndividuoCheckin", iNS_IDParameter, mOV_CARNUMEROParameter, mOV_INDIDParameter, mOV_DATAParameter, mOV_DMSGCODParameter, mOV_SCAIDENTITYParameter, mOV_DISIDParameter, mOV_SENTIDOParameter, mOV_CENIDParameter, mOV_CPRIDParameter, mOV_HOMIDParameter, mOV_HODIDParameter, mOV_DURACAOParameter, mOV_PROFIDParameter, mOV_MANUALParameter, mOV_EMDIVIDAParameter, mOV_SESSSALDOParameter, mOV_SESSCONSUMOParameter, mOV_ULSALDOParameter, mOV_ULCONSUMOParameter, mOV_PONSALDOParameter, mOV_PONCONSUMOParameter, mOV_SDDParameter, mOV_EMPRESAParameter, mOV_MOTIVOParameter, mOV_MSGDISIDParameter, mOV_OPINSERTParameter, tAX_UNIDUTParameter, tAX_CONFIRMAPROParameter, sELFSERVICEParameter, mOV_REGONLINEParameter, mOV_ID, dtConfChk);
        }

        /// <summary>
        /// Calls spo_updateIndividuoReservaCheckin with idUser and MOV_ID and returns what
        /// ExecuteFunction reports for an import with no result type. Here MOV_ID is a plain Guid?
        /// input, unlike the ObjectParameter named mOV_ID that spo_insertIndividuoCheckin takes for
        /// output, whose Value is typed as object.
        /// </summary>
        public virtual int spo_updateIndividuoReservaCheckin(Guid? idUser, Guid? mOV_ID)
        {
            var idUserParameter = idUser.HasValue ?
                new ObjectParameter("IdUser", idUser) :
                new ObjectParameter("IdUser", typeof(Guid));

            var mOV_IDParameter = mOV_ID.HasValue ?
                new ObjectParameter("MOV_ID", mOV_ID) :
                new ObjectParameter("MOV_ID", typeof(Guid));

            // If both arguments are null, both parameters go out as typed nulls. Nothing here
            // rejects that, so the outcome depends entirely on how the database handles null
            // inputs.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("spo_updateIndividuoReservaCheckin", idUserParameter, mOV_IDParameter);
        }
    }
}
