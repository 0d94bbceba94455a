/*
 * Represents one debit line for an individual, built one of four ways: from a center id and
 * description, from project data, by loading an enrollment from the database, or by assembling an
 * in-memory enrollment from a document detail line. The two enrollment constructors copy quantity,
 * unit price, discount and start date into the UD fields. DiscountValue, TotalValue and EndingDate
 * recompute from those fields on every read, and TotalValue depends on DiscountValue. EndingDate
 * also reads the enrollment's fee type, unit and end date. The static GetInscriptions methods run
 * the enrollment query for an individual and fill in missing project ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLL
{
    [Serializable()]
    /// <summary>
    /// Classe que representa os Débitos de um Individuo
    /// </summary>
    public class DebitItem
    {
        /// <summary>
        /// Unlike Id, Pai and the project fields below, this has a setter; those are set only by
        /// constructors.
        /// </summary>
        private String _CenId;

        public String CenId
        {
            get { return _CenId; }
            set { _CenId = value; }
        }

        /// <summary>
        /// A random GUID string in three constructors; the project constructor takes it from the
        /// caller, so uniqueness there depends on the caller.
        /// </summary>
        private String _id;

        public String Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Parent id; the center constructor leaves it null.
        /// </summary>
        private String _pai;

        public String Pai
        {
            get { return _pai; }
        }

        private String _logoPath;

        public String LogoPath
        {
            get { return _logoPath; }
        }

        private Byte[] _logo;

        public Byte[] Logo
        {
            get { return _logo; }
        }

        private String _desc;

        public String Desc
        {
            get { return _desc; }
        }

        private String _sigla;

        public String Sigla
        {
            get { return _sigla; }
        }

        /// <summary>
        /// Comes from the caller in the project constructor and from ins_cprid in the enrollment
        /// constructors. An enrollment loaded by id that carries a document code sets it to null
        /// instead.
        /// </summary>
        private Guid? _cenProjId;

        public Guid? CenProjId
        {
            get { return _cenProjId; }
        }

        private Guid? _projId;

        public Guid? ProjId
        {
            get { return _projId; }
        }

        private String _cor;

        public String Cor
        {
            get { return _cor; }
        }

        private String _link;

        public String Link
        {
            get { return _link; }
        }

        private Guid? _anexo;

        public Guid? Anexo
        {
            get { return _anexo; }
        }

        private DateTime? _dtIni;

        public DateTime? DtIni
        {
            get { return _dtIni; }
        }

        private DateTime? _dtFim;

        public DateTime? DtFim
        {
            get { return _dtFim; }
        }

        private String _projCenId;

        public String ProjCenId
        {
            get { return _projCenId; }
        }

        /// <summary>
        /// Loaded from the database by the InsId constructor or assembled in memory by the
        /// document-detail constructor. EndingDate reads its spotaxas and ins_termino, so without
        /// it EndingDate returns null.
        /// </summary>
        private DataModel.spoinscricoes _Inscription;

        public DataModel.spoinscricoes Inscription
        {
            get { return _Inscription; }
            set { _Inscription = value; }
        }

        /// <summary>
        /// Only the document-detail constructor sets this, to the detail line's cde_id; the other
        /// constructors set it to null.
        /// </summary>
        private Guid? _dce_id;

        public Guid? Dce_id
        {
            get { return _dce_id; }
            set { _dce_id = value; }
        }

        //Gestão de Débitos, novos atributos

        //para sugerir uma venda, quando na lista de débitos
        private Boolean _UDSell;

        /// <summary>
        /// The enrollment constructors set it to false; nothing in this class reads it.
        /// </summary>
        public Boolean UDSell
        {
            get { return _UDSell; }
            set { _UDSell = value; }
        }

        /// <summary>
        /// If price or quantity is null, TotalValue is null through lifted decimal arithmetic,
        /// without an exception.
        /// </summary>
        private Decimal? _UDUnitPrice;

        public Decimal? UDUnitPrice
        {
            get { return _UDUnitPrice; }
            set { _UDUnitPrice = value; }
        }

        private DataModel.spodescontos _UDDiscount;

        /// <summary>
        /// Attributo que indica Desconto relacionado com a existência de documentos, ou não.
        /// </summary>
        public DataModel.spodescontos UDDiscount
        {
            get { return _UDDiscount; }
            set { _UDDiscount = value; }
        }

        /// <summary>
        /// Also the number of periods that EndingDate covers.
        /// </summary>
        private decimal? _UDQuantity;

        public decimal? UDQuantity
        {
            get { return _UDQuantity; }
            set { _UDQuantity = value; }
        }

        /// <summary>
        /// Start of the first period; if it is null, .Value throws inside EndingDate, which then
        /// returns null.
        /// </summary>
        private DateTime? _UDInitialDate;

        public DateTime? UDInitialDate
        {
            get { return _UDInitialDate; }
            set { _UDInitialDate = value; }
        }

        /// <summary>
        /// Gross amount plus the negative DiscountValue. For example, quantity 2, price 10 and a
        /// 15% discount give 20 + (-3) = 17.
        /// </summary>
        public decimal? TotalValue
        {
            get
            {
                decimal? VTotal = null;
                try
                {
                    // A null operand makes the product null, and the addition keeps it null; the
                    // catch yields 0 only when the arithmetic throws, such as on decimal overflow.
                    VTotal = UDQuantity * UDUnitPrice;
                    VTotal = VTotal + DiscountValue;
                }
                catch (Exception)
                {
                    VTotal = 0;
                }
                return VTotal;
            }
        }

        /// <summary>
        /// Returns the discount as a negative amount so that TotalValue can simply add it.
        /// </summary>
        public decimal? DiscountValue
        {
            get
            {
                decimal? Value = null;

                decimal Percentagem = 100;

                Decimal ValorDesconto = -1;

                try
                {
                    // Dividing the percentage by 100 gives the discount per unit: price 10 at 15%
                    // is 10 × 0.15 = 1.5.
                    if (UDDiscount != null && UDDiscount.des_percdesc != null)
                        Value = UDUnitPrice * (UDDiscount.des_percdesc / Percentagem);

                    // With no discount record or no percentage the discount is 0, but quantity
                    // still drives the result, so a null quantity gives null.
                    if (Value == null)
                        Value = 0;

                    Value = UDQuantity * Value;
                    // Multiplying by -1 flips the sign: 1.5 per unit × 2 units = 3 becomes -3.
                    Value = Value * ValorDesconto;
                }
                catch (Exception)
                {
                    Value = 0;
                }
                return Value;
            }
        }

        public DateTime? EndingDate
        {
            get
            {
                DateTime? _Value;
                try
                {
                    // Fee type and unit are stored as strings and parsed case-insensitively; an
                    // unknown name throws and the catch returns null.
                    Enums.Tax_Tipo _TaxType = (Enums.Tax_Tipo)Enum.Parse(typeof(Enums.Tax_Tipo), Inscription.spotaxas.tax_tipo, true);
                    Enums.Tax_UnidMed _timeUnit = (Enums.Tax_UnidMed)Enum.Parse(typeof(Enums.Tax_UnidMed), Inscription.spotaxas.tax_unidmed, true);

                    //Usage Amount => Nunca têm débito
                    if (_timeUnit == Enums.Tax_UnidMed.UDUsage || _timeUnit == Enums.Tax_UnidMed.UDAmount)
                    {
                        _Value = (DateTime?)null;
                    }
                    else
                    {
                        //Atenção à quantidade. O utilizador pode definir meses. a taxa pode ser anual por exemplo e o utilizador definir 13 meses (faria 2 anos por exemplo)
                        if (this._UDQuantity > 0)
                        {
                            // The period index is quantity minus one, so 3 periods pass 2; the int
                            // cast truncates, so 2.7 becomes 2 and then 1. A zero, negative or
                            // null quantity takes the other branch with index 0. LastDayofPeriod
                            // also gets the start date, ins_termino, the fee type, the unit and
                            // tax_ndias.
                            _Value = Dividas.LastDayofPeriod((int)_UDQuantity.Value - 1, _UDInitialDate.Value, _Inscription.ins_termino.Value, _TaxType, _timeUnit, (Inscription.spotaxas.tax_ndias));
                        }
                        else
                            _Value = Dividas.LastDayofPeriod(0, _UDInitialDate.Value, _Inscription.ins_termino.Value, _TaxType, _timeUnit, (Inscription.spotaxas.tax_ndias));
                    }
                }
                catch (Exception)
                {
                    // Any failure gives null rather than an exception: a missing enrollment or
                    // fee, an unparsable string, or a null start or end date.
                    _Value = (DateTime?)null;
                }

                return _Value;
            }
        }

        #region Expresso

        private String _TooltipInfo;

        public String TooltipInfo
        {
            get { return _TooltipInfo; }
            set { _TooltipInfo = value; }
        }

        #endregion

        /// <summary>
        /// Sets only the id, center and description. Quantity, price and enrollment stay null, so
        /// TotalValue, DiscountValue and EndingDate all return null.
        /// </summary>
        public DebitItem(String cenId, String cenDesc)
        {
            _id = Guid.NewGuid().ToString();
            _desc = cenDesc;
            _CenId = cenId;
            _cenProjId = null;
            _dce_id = null;
        }

        /// <summary>
        /// Copies the caller's values as given, including Id. No enrollment or UD values are set,
        /// so the computed properties return null; cenProjId is a non-nullable Guid here, so
        /// CenProjId always has a value.
        /// </summary>
        public DebitItem(String pai, String ID, Guid? projId, String desc, String acronym, String projLogoPathGuid, Byte[] projLogo, Guid cenProjId, String projColor,
        string projLink, Guid? projAttach, DateTime? projDtBegin, DateTime? projDtEnd, string projCenId)
        {
            _id = ID;
            _pai = pai;
            _logoPath = projLogoPathGuid;
            _logo = projLogo;
            _desc = desc;
            _sigla = acronym;
            _cenProjId = cenProjId;
            _projId = projId;
            _cor = projColor;
            _link = projLink;
            _anexo = projAttach;
            _dtIni = projDtBegin;
            _dtFim = projDtEnd;
            _projCenId = projCenId;
            _dce_id = null;
        }

        public DebitItem(String projPaiId, Guid InsId)
        {
            _id = Guid.NewGuid().ToString();
            _pai = projPaiId;

            using (DataModel.ESDataModel _DB = DataModel.EFLoader.LoadInstance())
            {
                // int.MaxValue seconds, so a slow lookup is not cut off.
                _DB.Database.CommandTimeout = int.MaxValue;               
                // FirstOrDefault returns null when no row matches, and the next line then throws,
                // so InsId must name an existing enrollment.
                _Inscription = _DB.spoinscricoes.Where(I => I.ins_id == InsId).FirstOrDefault();

                _logoPath = null;
                _logo = null;
                // Enrollments without a document code are described by their fee and keep their
                // project. Document-based ones get a built document reference and no project.
                if (_Inscription.ins_doccodtd == null)
                {
                    _desc = _Inscription.spotaxas.tax_descricao;
                    _cenProjId = _Inscription.ins_cprid;
                }
                else
                {
                    // ins_docempid is left-padded and cut to 3 characters: "0000" plus 7 gives
                    // "00007", whose last 3 characters are "007"; 1234 keeps only "234". The
                    // center, that code, ins_doccodtd and the number are joined with "." and "-".
                    _desc = Resources.Internal.Documento + " " + _Inscription.ins_doccentro + "." + ("0000" + Inscription.ins_docempid.ToString()).Substring(("0000" + Inscription.ins_docempid.ToString()).Length - 3) + "-" + _Inscription.ins_doccodtd + "-" + _Inscription.ins_docnumero.ToString();
                    _cenProjId = null;
                }
                _sigla = null;
                _cor = null;
                _link = null;
                _anexo = null;
                _dtIni = null;
                _dtFim = null;
                // These copies are made while the context is still open; DiscountValue and
                // TotalValue read these fields, not the enrollment.
                _UDDiscount = _Inscription.spodescontos;
                _UDQuantity = _Inscription.ins_quant;
                _UDSell = false;
                _UDUnitPrice = _Inscription.ins_preco;
                _UDInitialDate = Inscription.ins_inicio;
                _dce_id = null;
            }
        }

        /// <summary>
        /// Builds an in-memory enrollment for a document detail line, keyed by the master
        /// document's id, so that the line can be treated as a debit like a stored enrollment.
        /// </summary>
        public DebitItem(String projPaiId, Guid InsIDMasterDoc, DataModel.spodocumentos_detalhe DocumentDetail)
        {
            _id = Guid.NewGuid().ToString();
            _pai = projPaiId;

            _Inscription = new DataModel.spoinscricoes();
            _Inscription.ins_cancelarem = null;
            _Inscription.ins_cprid = null;
            _Inscription.ins_dataultdeb = null;
            _Inscription.ins_descod = DocumentDetail.cde_descod;
            _Inscription.ins_desfamcod = DocumentDetail.cde_desfamcod;
            _Inscription.ins_desfamperc = DocumentDetail.cde_desfamperc;
            _Inscription.ins_desperc = DocumentDetail.cde_desperc;
            _Inscription.ins_desprocod1 = DocumentDetail.cde_desprocod;
            _Inscription.ins_desprocod2 = null;
            _Inscription.ins_desprocod3 = null;
            _Inscription.ins_desprocod4 = null;
            _Inscription.ins_desprocod5 = null;
            _Inscription.ins_desprocod6 = null;
            _Inscription.ins_desproperc1 = DocumentDetail.cde_desproperc;
            _Inscription.ins_docempid = DocumentDetail.cde_empid;
            _Inscription.ins_doccentro = DocumentDetail.cde_centro;
            _Inscription.ins_doccodtd = DocumentDetail.cde_codtd;
            _Inscription.ins_docnumero = DocumentDetail.cde_numero;
            _Inscription.ins_id = InsIDMasterDoc;
            _Inscription.ins_inicio = DocumentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio);    //Just pega as datas das Justificações do Documento
            _Inscription.ins_ivacod = DocumentDetail.cde_codti;
            _Inscription.ins_ivaperc = DocumentDetail.cde_perciva;
            _Inscription.ins_jacancelou = false;
            _Inscription.ins_jarenovou = 0;
            _Inscription.ins_mpid = _Inscription.ins_mpid;
            _Inscription.ins_nib = _Inscription.ins_nib;
            _Inscription.ins_obs = _Inscription.ins_obs;
            _Inscription.ins_preco = DocumentDetail.cde_punit;
            _Inscription.ins_prmid = null;
            _Inscription.ins_quant = DocumentDetail.cde_quant;
            _Inscription.ins_refsdd = _Inscription.ins_refsdd;
            _Inscription.ins_respentid = _Inscription.ins_respentid;
            _Inscription.ins_respindid = _Inscription.ins_respindid;
            _Inscription.ins_sdddtmax = _Inscription.ins_sdddtmax;
            _Inscription.ins_sddemissao = _Inscription.ins_sddemissao;
            _Inscription.ins_sddvmax = _Inscription.ins_sddvmax;
            _Inscription.ins_termino = DocumentDetail.spodocumentos_justificacao.Max(J => J.jus_dtinicio); //Just pega as datas das Justificações do Documento

            //Para Documentos de Reserva de Recursos
            if (DocumentDetail.spodocumentos_master.cma_entid != null && DocumentDetail.spoinscricoes != null && DocumentDetail.spoinscricoes.ins_indid != null)
            {
                // This block runs only when the master has an entity and the detail's enrollment
                // has an individual. It tries the four individual links in order and takes the
                // first whose id equals ins_indid; if none matches, TooltipInfo stays null.
                if (DocumentDetail.spoinscricoes.spoindividuos != null && DocumentDetail.spoinscricoes.spoindividuos.ind_id == DocumentDetail.spoinscricoes.ins_indid)
                {
                    _TooltipInfo = Resources.Internal.Individuo + ": " + DocumentDetail.spoinscricoes.spoindividuos.ind_nome;
                }
                else if (DocumentDetail.spoinscricoes.spoindividuos1 != null && DocumentDetail.spoinscricoes.spoindividuos1.ind_id == DocumentDetail.spoinscricoes.ins_indid)
                {
                    _TooltipInfo = Resources.Internal.Individuo + ": " + DocumentDetail.spoinscricoes.spoindividuos1.ind_nome;
                }
                else if (DocumentDetail.spoinscricoes.spoindividuos2 != null && DocumentDetail.spoinscricoes.spoindividuos2.ind_id == DocumentDetail.spoinscricoes.ins_indid)
                {
                    _TooltipInfo = Resources.Internal.Individuo + ": " + DocumentDetail.spoinscricoes.spoindividuos2.ind_nome;
                }
                else if (DocumentDetail.spoinscricoes.spoindividuos3 != null && DocumentDetail.spoinscricoes.spoindividuos3.ind_id == DocumentDetail.spoinscricoes.ins_indid)
                {
                    _TooltipInfo = Resources.Internal.Individuo + ": " + DocumentDetail.spoinscricoes.spoindividuos3.ind_nome;
                }
            }

            // A fee object is created only when none is attached. Its type, unit and day count are
            // then copied from the detail's own enrolment, when it has one, which EndingDate needs.
            // That copy needs its ins_txpid to be present.
            if (_Inscription.spotaxas == null)
            {
                _Inscription.spotaxas = new DataModel.spotaxas();
            }
            if (DocumentDetail.spoinscricoes != null)
            {
                _Inscription.spotaxas.tax_id = DocumentDetail.spoinscricoes.ins_txpid.Value;
                _Inscription.spotaxas.tax_tipo = DocumentDetail.spoinscricoes.spotaxas.tax_tipo;
                _Inscription.spotaxas.tax_unidmed = DocumentDetail.spoinscricoes.spotaxas.tax_unidmed;
                _Inscription.spotaxas.tax_ndias = DocumentDetail.spoinscricoes.spotaxas.tax_ndias;
                _Inscription.spotaxas.tax_diasvalidade = DocumentDetail.spoinscricoes.spotaxas.tax_diasvalidade;
            }

            _logoPath = null;
            _logo = null;
            // The description comes from the fee of the detail's own enrollment and is null when
            // there is none.
            _desc = DocumentDetail.spoinscricoes != null ? DocumentDetail.spoinscricoes.spotaxas.tax_descricao : null;
            _sigla = null;
            _cenProjId = _Inscription.ins_cprid;
            _cor = null;
            _link = null;
            _anexo = null;
            _dtIni = null;
            _dtFim = null;
            // The UD fields come from the assembled enrollment, so quantity, price and start date
            // trace back to the detail line and its justifications.
            _UDDiscount = _Inscription.spodescontos;
            _UDQuantity = _Inscription.ins_quant;
            _UDSell = false;
            _UDUnitPrice = _Inscription.ins_preco;
            _UDInitialDate = Inscription.ins_inicio;
            // Keeps the link back to the detail line; only this constructor sets Dce_id.
            _dce_id = DocumentDetail.cde_id;
        }

        /// <summary>
        /// Obtiene todas las inscripciones del individuo
        /// </summary>
        /// <param name="IndID">Guid - Id del individuo</param>
        /// <param name="SoActuais">bool - Indica si se seleccionan solo las inscripciones actuales o todas las inscripciones del individuo</param>
        public static List<DataModel.spo_selectIndividuoInscricoesAbatimento_Result> GetInscriptions(String IndID, bool SoActuais)
        {
            // Parses the string id, so a malformed or null string throws before any query runs;
            // the entity id is passed as null.
            return GetInscriptions(new Guid(IndID), null, SoActuais);
        }

        /// <summary>
        /// Obtiene todas las inscripciones del individuo
        /// </summary>
        /// <param name="IndID">Guid - Id del individuo</param>
        /// <param name="EntID">Guid - Id de la institucion</param>
        /// <param name="SoActuais">bool - Indica si se seleccionan solo las inscripciones actuales o todas las inscripciones del individuo</param>
        public static List<DataModel.spo_selectIndividuoInscricoesAbatimento_Result> GetInscriptions(Guid? IndID, Guid? EntID, bool SoActuais)
        {
            List<DataModel.spo_selectIndividuoInscricoesAbatimento_Result> _pLstItensDividaIndividuo = null;
            try
            {
                using (DataModel.ESDataModel _DB = DataModel.EFLoader.LoadInstance())
                {
                    _DB.Database.CommandTimeout = int.MaxValue;
                    // The results are materialized with ToList so that rows can be changed after
                    // the query.
                    _pLstItensDividaIndividuo = _DB.spo_selectIndividuoInscricoesAbatimento(IndID, EntID, null, SoActuais).ToList();

                    // For each row without a project, this looks up the document center's project
                    // link whose project has hierarchy level 0 and type "O". It runs one query per
                    // such row inside the same context and stores FirstOrDefault's default when
                    // nothing matches. Setting ins_cprid while iterating works because the list
                    // itself is not changed.
                    foreach (DataModel.spo_selectIndividuoInscricoesAbatimento_Result item in _pLstItensDividaIndividuo.Where(I => I.ins_cprid == null))
                    {
                        //Vai ir buscar o CPRID da Entidade Inscrita
                        item.ins_cprid = _DB.spocenproj.Where(c => c.cpr_cenid == item.ins_doccentro &&
                                                                c.spoprojectos.pro_nivelhierarquia == 0 &&
                                                                c.spoprojectos.pro_tipo == "O").
                                                                Select(c => c.cpr_id).FirstOrDefault();
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return _pLstItensDividaIndividuo;
        }
    }
}
