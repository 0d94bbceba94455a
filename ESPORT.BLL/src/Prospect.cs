/*
 * Holds a prospect's id, center, state and entry forms, together with the enums for prospect
 * state, social network, time without sport, DISC profile, entry form and cold-list errors. The
 * static methods call stored procedures through Entity Framework. SetInsert turns string ids into
 * Guids, fills in defaults and returns the new id read back from an output parameter. The caller
 * supplies and owns the context given to SetInsert and SetUpdate, while SetDeleteOrClose and
 * SetActivate load their own. An instance releases the context held in db when disposed.
 */
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;

namespace ESPORT.BLL
{
    public class Prospect : IDisposable
    {
        #region Constantes Públicas

        public const string SPLITTER = ",";

        #endregion

        #region Private Fields

        /// <summary>
        /// Set through the constructor or the CanViewPersonalSensitiveData property.
        /// </summary>
        private bool _canViewPersonalSensitiveData;

        /// <summary>
        /// Dispose releases this context only when it is non-null.
        /// </summary>
        private ESDataModel db;
        #endregion

        #region Public Properties

        public bool CanViewPersonalSensitiveData
        {
            get { return _canViewPersonalSensitiveData; }
            set { _canViewPersonalSensitiveData = value; }
        }
        #endregion

        #region Constructors

        public Prospect()
        {
            
        }

        /// <summary>
        /// Runs the parameterless constructor first, then stores the sensitive-data flag.
        /// </summary>
        public Prospect(bool canViewPersonalSensitiveData)
            : this()
        {
            CanViewPersonalSensitiveData = canViewPersonalSensitiveData;
        }

        #endregion

        #region Private attribute

        private Guid? _prospectId;
        private bool _newProspect;
        private string _prospectCenter;
        private Estado _prospectState;
        private List<FormaEntrada> _lstProspectFrom;

        #endregion

        #region Defenition props

        public Guid? ProspectId
        {
            get { return _prospectId; }
            set { _prospectId = value; }
        }

        public bool NewProspect
        {
            get { return _newProspect; }
            set { _newProspect = value; }
        }

        public string ProspectCenter
        {
            get { return _prospectCenter; }
            set { _prospectCenter = value; }
        }

        public Estado ProspectState
        {
            get { return _prospectState; }
            set { _prospectState = value; }
        }

        public List<FormaEntrada> LstProspectFrom {
            get { return _lstProspectFrom; }
            set { _lstProspectFrom = value; }
        }

        private long? _facebookId;

        public long? FacebookId
        {
            get { return _facebookId; }
            set { _facebookId = value; }
        }

        #endregion



        #region Enums

        public enum Disc
        {
            [StringValue("Directivo")]
            Directivo = 0,
            [StringValue("Interactivo")]
            Interactivo = 1,
            [StringValue("Sereno")]
            Sereno = 2,
            [StringValue("Cauteloso")]
            Cauteloso = 3
        }

        /// <summary>
        /// Member names are Portuguese colours, and StringValue gives the label; for example,
        /// Vermelho is 3 with label "Hot". Branco jumps to 9, and NULL uses -1. SetInsert falls
        /// back to Azul when no state is given.
        /// </summary>
        public enum Estado
        {
            [StringValue("NULL")]
            NULL            = -1,
            [StringValue("Closed")]
            Cinzento        =  0, // CINZENTO
            [StringValue("Cold")]
            Azul            =  1, // AZUL
            [StringValue("Warm")]
            Amarelo         =  2, // AMARELO
            [StringValue("Hot")]
            Vermelho        =  3, // VERMELHO
            [StringValue("Converted")]
            Branco          =  9, // BRANCO
        }

        /// <summary>
        /// SetInsert sends this enum's ToString(), which is the member name, so GooglePlus goes out
        /// as "GooglePlus" and not as its "Google+" label.
        /// </summary>
        public enum RedeSocial
        {
            [StringValue("Facebook")]
            Facebook = 0,
            [StringValue("Twitter")]
            Twitter = 1,
            [StringValue("LinkedIn")]
            LinkedIn = 2,
            [StringValue("Google+")]
            GooglePlus = 3,
            [StringValue("YouTube")]
            YouTube = 4,
            [StringValue("Orkut")]
            Orkut = 5,
            [StringValue("Hi5")]
            Hi5 = 6,
            [StringValue("Tuenti")]
            Tuenti = 7,
            [StringValue("Flickr")]
            Flickr = 8,
            [StringValue("MySpace")]
            MySpace = 9,
            [StringValue("Badoo")]
            Badoo = 10,
            [StringValue("Bebo")]
            Bebo = 11
        }

        /// <summary>
        /// The numbers run 5, 10, 15 instead of 0, 1, 2. The time spans are in the labels.
        /// </summary>
        public enum SemDesporto
        {
            [StringValue("<6months")]
            Menos6Meses = 5,
            [StringValue("<1year")]
            Menos1Ano = 10,
            [StringValue(">1year")]
            Mais1Ano = 15
        }

        /// <summary>
        /// Numbering starts at 1. SetInsert uses ListaDeContactos when no form is given.
        /// </summary>
        public enum FormaEntrada
        {
            ListaDeContactos = 1,
            Telemarketing = 2,
            Visitante = 3,
            Referencia = 4,
            RedeSocial = 5,
            Campanha = 6,
            Empresa = 7,
            Convidado = 8,
            PrescricaoMedica = 9,
            Acompanhante = 10,
            Portal = 11,
            LandingPage = 12,
            TryMeFree = 13
        }

        
        /// <summary>
        /// Labels are English while member names are Portuguese; for example, Nome carries "Name".
        /// The four DuplicadoN members take 7 to 10, after Tel2.
        /// </summary>
        public enum ErroColdlist
        {
            [StringValue("Null")]
            Null = 0,
            [StringValue("Duplicate")]
            Duplicado = 1,
            [StringValue("Name")]
            Nome = 2,
            [StringValue("Contacts")]
            Contactos = 3,
            [StringValue("Email")]
            Email = 4,
            [StringValue("Tel1")]
            Tel1 = 5,
            [StringValue("Tel2")]
            Tel2 = 6,            
            [StringValue("Duplicate1")]
            Duplicado1 = 7,
            [StringValue("Duplicate2")]
            Duplicado2 = 8,
            [StringValue("Duplicate3")]
            Duplicado3 = 9,
            [StringValue("Duplicate4")]
            Duplicado4 = 10
        }
        #endregion

        #region Contructor
        /// <summary>
        /// Sets only the id. Other fields keep their defaults: false, null, and ProspectState 0,
        /// which is Cinzento.
        /// </summary>
        public Prospect(Guid prospectId)
            : this()
        {
            _prospectId = prospectId;
        }

        /// <summary>
        /// Stores the arguments as given. The list is kept by reference, so later changes the
        /// caller makes to it show through LstProspectFrom.
        /// </summary>
        public Prospect(Guid? prospectId, bool newProspect, string prospectCenter, Estado prospectState, List<FormaEntrada> lstProspectFrom)
            : this()
        {
            _prospectId = prospectId;
            _newProspect = newProspect;
            _prospectCenter = prospectCenter;
            _prospectState = prospectState;
            _lstProspectFrom = lstProspectFrom;
        }

        #endregion

        #region Database Methods

        /// <summary>
        /// Shorter overload. It forwards every argument and passes null for the eight trailing
        /// values: pais, nCont, uri, source, medium, campaign, term and content.
        /// </summary>
        public static Guid SetInsert(ESDataModel ctxTrx, string userId,
    string centroId, string consultorId, string nome, string sexo, DateTime? dataNasc, string telefone1, string telefone2, long? facebookId, string email1, string email2, Prospect.FormaEntrada? formaEntrada, Guid? promocaoId,
    Prospect.RedeSocial? redeSocial, string refIndPro, string refIndInd, string refEntPro, string refEntEnt, string entidade, string entidadeNif, bool pratDesp, int? pratDespTempo, string pratDespForma, string disc, int? dorId,
    Prospect.Estado? estado, DateTime? ultContacto, bool? marcaProximo, string formaComunicacao, DateTime? proximoContacto, string notas)
        {
            return SetInsert(ctxTrx, userId, centroId, consultorId, nome, sexo, dataNasc, telefone1, telefone2, facebookId, email1, email2, formaEntrada, promocaoId, redeSocial, refIndPro, refIndInd, refEntPro, refEntEnt, entidade, entidadeNif, pratDesp, pratDespTempo, pratDespForma, disc, dorId,
                estado, ultContacto, marcaProximo, formaComunicacao, proximoContacto, notas, null, null, null, null, null, null, null, null);
        }

        /// <summary>
        /// Inserts a prospect on the caller's context, which this method does not dispose, so the
        /// call runs in whatever scope the caller holds on it. An entidadeNif with a dash after its
        /// first character keeps only the text after the first dash, so "AB-123" becomes "123". A
        /// dash at position 0 is left in place.
        /// </summary>
        public static Guid SetInsert(ESDataModel ctxTrx, string userId, 
            string centroId, string consultorId, string nome, string sexo, DateTime? dataNasc, string telefone1, string telefone2, long? facebookId, string email1, string email2, FormaEntrada? formaEntrada, Guid? promocaoId, 
            RedeSocial? redeSocial, string refIndPro, string refIndInd, string refEntPro, string refEntEnt, string entidade, string entidadeNif, bool pratDesp, int? pratDespTempo, string pratDespForma, string disc, int? dorId,
            Estado? estado, DateTime? ultContacto, bool? marcaProximo, string formaComunicacao, DateTime? proximoContacto, string notas, string pais, string nCont,
            string uri, string source, string medium, string campaign, string term, string content)
        {
            try
            {
                Guid? userIdGuid = null;
                // A blank userId becomes null. Non-blank text that is not a valid Guid makes the
                // Guid constructor throw FormatException, and consultorId below is handled the
                // same way.
                if (!string.IsNullOrWhiteSpace(userId))
                    userIdGuid = new Guid(userId);

                Guid? consultorIdGuid = null;
                if (!string.IsNullOrWhiteSpace(consultorId))
                    consultorIdGuid = new Guid(consultorId);

                // With no entry form given, the procedure still receives a number: 1, for
                // ListaDeContactos.
                int? formaEntradaInt = null;
                if (formaEntrada != null)
                    formaEntradaInt = (int)formaEntrada;
                else
                    formaEntradaInt = (int?)Prospect.FormaEntrada.ListaDeContactos;

                // A missing social network stays null; otherwise its member name is sent, for
                // example "LinkedIn".
                string redeSocialStr = null;
                if (redeSocial != null)
                    redeSocialStr = redeSocial.ToString();


                // Each reference id below is parsed only when non-blank, so empty references reach
                // the procedure as null.
                Guid? refIndInd2 = null;
                Guid? refIndPro2 = null;
                Guid? refEntPro2 = null;
                Guid? refEntEnt2 = null;

                // -- Devido a alterações da referência do prospect, estes campos passaram a ser guid e por isso é necessário casting --
                if (!string.IsNullOrWhiteSpace(refIndPro))
                    refIndPro2 = new Guid(refIndPro);
                if (!string.IsNullOrWhiteSpace(refIndInd))
                    refIndInd2 = new Guid(refIndInd);
                if (!string.IsNullOrWhiteSpace(refEntPro))
                    refEntPro2 = new Guid(refEntPro);
                if (!string.IsNullOrWhiteSpace(refEntEnt))
                    refEntEnt2 = new Guid(refEntEnt);
                // -- Fim -- //

                if (!string.IsNullOrWhiteSpace(entidadeNif) && entidadeNif.IndexOf("-") > 0)
                    entidadeNif = entidadeNif.Substring(entidadeNif.IndexOf("-") + 1);

                // With no state given, the procedure receives 1 (Azul, labelled "Cold").
                int? estadoInt = null;
                if (estado != null)
                    estadoInt = (int)estado;
                else
                    estadoInt = (int?)Prospect.Estado.Azul;

                // Output parameter that the procedure fills with the new prospect's id as text. It
                // is read only after the call returns.
                ObjectParameter idparm = new ObjectParameter("IDPROSPECT", typeof(string));

                ctxTrx.spo_insertProspect(userIdGuid, centroId, consultorIdGuid, nome, sexo, dataNasc, telefone1, telefone2,
                    facebookId, email1, email2, formaEntradaInt, promocaoId, redeSocialStr, refIndPro2, refIndInd2, refEntPro2, refEntEnt2,
                    entidade, entidadeNif, pratDesp,
                    pratDespTempo, pratDespForma, disc, dorId, estadoInt, ultContacto, marcaProximo, formaComunicacao,
                    proximoContacto, notas, pais, nCont, uri, source, medium, campaign, term, content, idparm);
                // The id text is parsed to a Guid and returned.
                return new Guid(idparm.Value.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static bool SetUpdate(ESDataModel ctxTrx, string userId, 
            Guid prospectId, string consultorId, string nome, string sexo, DateTime? dataNasc, string telefone1, string telefone2, long? facebookId, string email1, string email2,
            string entidade, string entidadeNif, string notas)
        {
            try
            {
                // Unlike SetInsert, userId is parsed unconditionally: null throws
                // ArgumentNullException and blank or malformed text throws FormatException.
                Guid userIdGuid = new Guid(userId);

                Guid? consultorIdGuid = null;
                if (!String.IsNullOrWhiteSpace(consultorId))
                    consultorIdGuid = new Guid(consultorId);

                return true;


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static int SetDeleteOrClose(string userId, 
             Guid? prospectId)
        {
            try
            {
                // userId must be a valid Guid string here too, or the constructor throws.
                Guid userIdGuid = new Guid(userId);

                ObjectParameter apagaAltera = new ObjectParameter("ApagaAltera", typeof(int));

                using (var ctxTrx = ESPORT.DataModel.EFLoader.LoadInstance())
                {
                }

                // The result is -1 when the output parameter holds no value; otherwise it is that
                // value converted to int.
                int res = -1;
                if (apagaAltera.Value != null)
                    res = Convert.ToInt32(apagaAltera.Value);

                return res;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static int SetActivate(string userId, Guid prospectId)
        {
            // Starts at -1, and this is the value the method returns.
            int executeResult = -1;

            try
            {
                // userId must be a valid Guid string, or the constructor throws.
                Guid userIdGuid = new Guid(userId);

                using (var ctxTrx = ESPORT.DataModel.EFLoader.LoadInstance())
                {
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }


            return executeResult;
        }


        #endregion
        #region Implementação da IDisposable
        /// <summary>
        /// Disposes db only when it is non-null.
        /// </summary>
        public void Dispose()
        {
            if (db != null)
                db.Dispose();

        }
        #endregion
    }
}
