#region NameSpaces Utilizados
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.DataModel;
using ESPORT.Resources;
#endregion

namespace ESPORT.BLL
{
    /// <summary>
    /// This is the print model of a single fiscal document. The constructor fills it from the
    /// document row and its details, IVA rows and payments. The calculated fields are derived here,
    /// except those set by callers.
    /// </summary>
    [Serializable]
    public class MasterDocumento
    {
        #region Atributos Base

        /// <summary>
        /// Atributo <see cref="Master"/>
        /// </summary>
        private spodocumentos_master _Master;

        /// <summary>
        /// Atributo <see cref="Empresa"/>
        /// </summary>
        private EmpresaMaster _Empresa;

        /// <summary>
        /// Atributo <see cref="TDoc"/>
        /// </summary>
        private TDocumentoMaster _TDoc;

        /// <summary>
        /// Atributo <see cref="Centro"/>
        /// </summary>
        private CentroMaster _Centro;

        /// <summary>
        /// Atributo <see cref="LstDetalhes"/>
        /// </summary>
        private List<DetalheMaster> _LstDetalhes;

        /// <summary>
        /// Atributo <see cref="IVA"/>
        /// </summary>
        private List<IVAMaster> _IVA;

        /// <summary>
        /// Atributo <see cref="IsencoesIVA"/>
        /// </summary>
        private List<IsencaoIVA> _IsencoesIVA;

        /// <summary>
        /// Atributo <see cref="MPags"/>
        /// </summary>
        private List<MPagMaster> _MPags;

        /// <summary>
        /// Atributo <see cref="DadosMB"/>
        /// </summary>
        private PagamentoMB _DadosMB;

        #endregion

        #region Atributos Calculados

        /// <summary>
        /// Atributo <see cref="CopyDescription"/>
        /// </summary>
        private string _CopyDescription;

        /// <summary>
        /// Atributo <see cref="ViaDescription"/>
        /// </summary>
        private string _ViaDescription;

        /// <summary>
        /// Atributo <see cref="ValorExtenso"/>
        /// </summary>
        private string _ValorExtenso;

        /// <summary>
        /// Atributo <see cref="DescricaoMPagamento"/>
        /// </summary>
        private string _DescricaoMPagamento;

        /// <summary>
        /// Atributo <see cref="IncIVA0"/>
        /// </summary>
        private decimal _IncIVA0;

        /// <summary>
        /// Atributo <see cref="ValIVA0"/>
        /// </summary>
        private decimal _ValIVA0;

        /// <summary>
        /// Atributo <see cref="IncIVA6"/>
        /// </summary>
        private decimal _IncIVA6;

        /// <summary>
        /// Atributo <see cref="ValIVA6"/>
        /// </summary>
        private decimal _ValIVA6;

        /// <summary>
        /// Atributo <see cref="IncIVA13"/>
        /// </summary>
        private decimal _IncIVA13;

        /// <summary>
        /// Atributo <see cref="ValIVA13"/>
        /// </summary>
        private decimal _ValIVA13;

        /// <summary>
        /// Atributo <see cref="IncIVA23"/>
        /// </summary>
        private decimal _IncIVA23;

        /// <summary>
        /// Atributo <see cref="ValIVA23"/>
        /// </summary>
        private decimal _ValIVA23;

        /// <summary>
        /// Atributo <see cref="OPInsertName"/>
        /// </summary>
        private string _OPInsertName;

        /// <summary>
        /// Atributo <see cref="LocalidadePostalUtente"/>
        /// </summary>
        private string _LocalidadePostalUtente;

        /// <summary>
        /// Atributo <see cref="LabelCampoAdicional"/>
        /// </summary>
        private string _LabelCampoAdicional;

        /// <summary>
        /// Atributo <see cref="ValorCampoAdicional"/>
        /// </summary>
        private string _ValorCampoAdicional;

        /// <summary>
        /// Atributo <see cref="ImportedPDF"/>
        /// </summary>
        public byte[] ImportedPDF { get; set; }

        /// <summary>
        /// Atributo <see cref="InsIDs"/>
        /// </summary>
        private string _InsIDs;

        /// <summary>
        /// Atributo <see cref="Voucher"/>
        /// </summary>
        public string Voucher { get; set; }

        #endregion

        #region Propriedades
        /// <summary>
        /// Obtém ou define a <see cref="CopyDescription"/>
        /// </summary>
        public string CopyDescription { get => _CopyDescription; set => _CopyDescription = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ViaDescription"/>
        /// </summary>
        public string ViaDescription { get => _ViaDescription; set => _ViaDescription = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ValorExtenso"/>
        /// </summary>
        public string ValorExtenso { get => _ValorExtenso; set => _ValorExtenso = value; }

        /// <summary>
        /// Obtém ou define a <see cref="DescricaoMPagamento"/>
        /// </summary>
        public string DescricaoMPagamento { get => _DescricaoMPagamento; set => _DescricaoMPagamento = value; }

        /// <summary>
        /// Obtém ou define a <see cref="IncIVA0"/>
        /// </summary>
        public decimal IncIVA0 { get => _IncIVA0; set => _IncIVA0 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ValIVA0"/>
        /// </summary>
        public decimal ValIVA0 { get => _ValIVA0; set => _ValIVA0 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="IncIVA6"/>
        /// </summary>
        public decimal IncIVA6 { get => _IncIVA6; set => _IncIVA6 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ValIVA6"/>
        /// </summary>
        public decimal ValIVA6 { get => _ValIVA6; set => _ValIVA6 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="IncIVA13"/>
        /// </summary>
        public decimal IncIVA13 { get => _IncIVA13; set => _IncIVA13 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ValIVA13"/>
        /// </summary>
        public decimal ValIVA13 { get => _ValIVA13; set => _ValIVA13 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="IncIVA23"/>
        /// </summary>
        public decimal IncIVA23 { get => _IncIVA23; set => _IncIVA23 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ValIVA23"/>
        /// </summary>
        public decimal ValIVA23 { get => _ValIVA23; set => _ValIVA23 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="OPInsertName"/>
        /// </summary>
        public string OPInsertName { get => _OPInsertName; set => _OPInsertName = value; }

        /// <summary>
        /// Obtém ou define a <see cref="LocalidadePostalUtente"/>
        /// </summary>
        public string LocalidadePostalUtente { get => _LocalidadePostalUtente; set => _LocalidadePostalUtente = value; }

        /// <summary>
        /// Obtém ou define a <see cref="LabelCampoAdicional"/>
        /// </summary>
        public string LabelCampoAdicional { get => _LabelCampoAdicional; set => _LabelCampoAdicional = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ValorCampoAdicional"/>
        /// </summary>
        public string ValorCampoAdicional { get => _ValorCampoAdicional; set => _ValorCampoAdicional = value; }

        /// <summary>
        /// Obtém ou define a <see cref="InsIDs"/>
        /// </summary>
        public string InsIDs { get => _InsIDs; set => _InsIDs = value; }
        #endregion

        #region Propriedades Base

        /// <summary>
        /// Obtém ou define a <see cref="Master"/>
        /// </summary>
        public spodocumentos_master Master { get => _Master; set => _Master = value; }

        /// <summary>
        /// Obtém ou define a <see cref="Empresa"/>
        /// </summary>
        public EmpresaMaster Empresa { get => _Empresa; set => _Empresa = value; }

        /// <summary>
        /// Obtém ou define a <see cref="TDoc"/>
        /// </summary>
        public TDocumentoMaster TDoc { get => _TDoc; set => _TDoc = value; }

        /// <summary>
        /// Obtém ou define a <see cref="Centro"/>
        /// </summary>
        public CentroMaster Centro { get => _Centro; set => _Centro = value; }

        /// <summary>
        /// Obtém ou define a <see cref="LstDetalhes"/>
        /// </summary>
        public List<DetalheMaster> LstDetalhes { get => _LstDetalhes; set => _LstDetalhes = value; }

        /// <summary>
        /// Obtém ou define a <see cref="IVA"/>
        /// </summary>
        public List<IVAMaster> IVA { get => _IVA; set => _IVA = value; }

        /// <summary>
        /// Obtém ou define a <see cref="IsencoesIVA"/>
        /// </summary>
        public List<IsencaoIVA> IsencoesIVA { get => _IsencoesIVA; set => _IsencoesIVA = value; }

        /// <summary>
        /// Obtém ou define a <see cref="MPags"/>
        /// </summary>
        public List<MPagMaster> MPags { get => _MPags; set => _MPags = value; }

        /// <summary>
        /// Obtém ou define a <see cref="DadosMB"/>
        /// </summary>
        public PagamentoMB DadosMB { get => _DadosMB; set => _DadosMB = value; }

        #endregion

        /// <summary>
        /// Costrói uma <see cref="MasterDocumento"/>
        /// </summary>
        /// <param name="ctxTrans"></param>
        /// <param name="master"></param>
        /// <param name="tDoc"></param>
        /// <param name="empresa"></param>
        /// <param name="centro"></param>
        public MasterDocumento(ESDataModel ctxTrans, spodocumentos_master master, spotdocumentos tDoc, spo_selectEmpresa_Result empresa, spocentros centro, int NCopia)
        {
            // This is true only when the context was created here. The finally block uses it so
            // that a context passed in by the caller is never disposed.
            bool criouContexto = false;

            try
            {
                ///Valida se possui contexto
                if (ctxTrans == null)
                {
                    try
                    {
                        ctxTrans = EFLoader.LoadInstance();
                        // The unlimited command timeout applies only to a context created here; a
                        // caller's context keeps its own setting. If creation fails, the error is
                        // swallowed and ctxTrans stays null.
                        ctxTrans.Database.CommandTimeout = int.MaxValue;

                        criouContexto = true;
                    }
                    catch (Exception)
                    {

                    }
                }

                Master = new spodocumentos_master();
                Master = master;

                TDoc = new TDocumentoMaster();
                TDoc.TDocumentos = tDoc;

                Empresa = new EmpresaMaster();
                Empresa.Empresa = empresa;

                Centro = new CentroMaster();
                Centro.Centro = centro;

                var opInsertName = "";

                try
                {
                    var d = ctxTrans.spoindividuos.Where(i => i.ind_id == Master.cma_opinsert).Select(a => new
                    {
                        ind_nomecartao = a.ind_nomecartao,
                        ind_nome = a.ind_nome
                    }).FirstOrDefault();

                    // The card name is preferred, and the full name is used when the card name is
                    // blank. If no operator is found, d is null and the exception is swallowed, so
                    // OPInsertName stays empty.
                    opInsertName = string.IsNullOrWhiteSpace(d.ind_nomecartao) ? d.ind_nome : d.ind_nomecartao;
                }
                catch (Exception)
                {

                }

                OPInsertName = opInsertName;

                // The postal locality is null when no postal code row matches cma_codpostal.
                LocalidadePostalUtente = ctxTrans.spocodpostal.Where(c => c.cp_codigo == master.cma_codpostal).FirstOrDefault()?.cp_descricao;

                LabelCampoAdicional = null;

                // ValorCampoAdicional is set only when the document has an individual. The loaded
                // navigation is used when present; otherwise the individual is queried by id.
                if (master.cma_indid != null)
                {
                    if (master.spoindividuos != null)
                    {
                        ValorCampoAdicional = master.spoindividuos.ind_adicional1;
                    }
                    else
                    {
                        ValorCampoAdicional = ctxTrans.spoindividuos.FirstOrDefault(I => I.ind_id == master.cma_indid).ind_adicional1;
                    }
                }

                // Both lists are always created, so consumers get an empty list rather than null
                // when there are no details or exemptions.
                IsencoesIVA = new List<IsencaoIVA>();

                LstDetalhes = new List<DetalheMaster>();

                var isFatGeralAgregadoEnt = false;
                
                try
                {
                    // The document is treated as grouped billing when any detail's registration
                    // belongs to an individual or entity other than the one on the document. If
                    // any detail lacks its registration, the exception is swallowed and the flag
                    // stays false, so the details are listed flat with no subtitles.
                    isFatGeralAgregadoEnt = master.spodocumentos_detalhe.Any(d => d.spoinscricoes.ins_indid != null && d.spoinscricoes.ins_indid != master.cma_indid) ||
                   master.spodocumentos_detalhe.Any(d => d.spoinscricoes.ins_entid != null && d.spoinscricoes.ins_entid != master.cma_entid);
                }
                catch (Exception)
                {

                }

                List<string> lstIndEnt = new List<string>();

                if (isFatGeralAgregadoEnt)
                {
                    // Distinct is applied to the related individuals and entities, so each one
                    // gets one lookup entry however many details it has. A null navigation is
                    // skipped in the loops below.
                    List<spoindividuos> lstIndivFatAgregada = (from d in master.spodocumentos_detalhe where d.spoinscricoes != null && d.spoinscricoes.ins_indid != null select d.spoinscricoes.spoindividuos1).Distinct().ToList();
                    List<spoentidades> lstEntFatAgregada = (from d in master.spodocumentos_detalhe where d.spoinscricoes != null && d.spoinscricoes.ins_entid != null select d.spoinscricoes.spoentidades1).Distinct().ToList();

                    foreach (var i in lstIndivFatAgregada)
                    {
                        if (i != null)
                        {
                            // Each entry has the form "I§<ind_id>§<name>" for individuals or
                            // "E§<ent_id>§<name>" for entities. The prefix keeps individual and
                            // entity ids apart, and the subtitle step splits on '§' to read the id
                            // at index 1 and the name at index 2.
                            var strS = "I§" + i.ind_id.ToString() + "§" + i.ind_nome;
                            lstIndEnt.Add(strS);
                        }
                    }
                    foreach (var ent in lstEntFatAgregada)
                    {
                        if (ent != null)
                        {
                            var strS = "E§" + ent.ent_id.ToString() + "§" + ent.ent_nome;
                            lstIndEnt.Add(strS);
                        }
                    }
                }

                // This holds the id of the last person or entity subtitle written. It starts as
                // null, so the first qualifying detail always gets a subtitle.
                Guid? entindId = null;

                foreach (var Detalhe in master.spodocumentos_detalhe.OrderBy(D => D.cde_nordem))
                {
                    // A subtitle line is inserted whenever the registration's individual or entity
                    // differs from the last one announced in entindId. Because the details are
                    // walked in cde_nordem order, a run of consecutive lines for the same person
                    // or entity shares one subtitle. If that person appears again after someone
                    // else, a new subtitle is inserted. The subtitle is a DetalheMaster with only
                    // Texto set and no Detalhe.
                    if (isFatGeralAgregadoEnt && Detalhe.spoinscricoes != null && ((Detalhe.spoinscricoes.ins_indid != null && Detalhe.spoinscricoes.ins_indid != entindId) || (Detalhe.spoinscricoes.ins_entid != null && Detalhe.spoinscricoes.ins_entid != entindId)))
                    {
                        DetalheMaster DetalheIndEnt = new DetalheMaster();

                        var Texto = "";

                        if (Detalhe.spoinscricoes.ins_indid != null)
                        {
                            // The trailing '§' in the prefix makes the match stop at the end of
                            // the id rather than at a longer string starting with it.
                            Texto = lstIndEnt.FirstOrDefault(n => n.StartsWith("I§" + Detalhe.spoinscricoes.ins_indid.ToString() + "§")); 
                        }
                        else
                        {
                            Texto = lstIndEnt.FirstOrDefault(n => n.StartsWith("E§" + Detalhe.spoinscricoes.ins_entid.ToString() + "§"));
                        }

                        DetalheIndEnt.Texto = Texto.Split('§')[2];

                        // The id is taken from the lookup entry, not from the detail, so the next
                        // detail is compared against the subtitle actually written.
                        entindId = new Guid(Texto.Split('§')[1]);

                        LstDetalhes.Add(DetalheIndEnt);
                    }

                    DetalheMaster Item = new DetalheMaster();

                    Item.Detalhe = Detalhe;

                    // Justifications keep the order of the detail's spodocumentos_justificacao
                    // collection, and each one is wrapped without any filtering.
                    Item.LstJustificacoes = new List<JustificacaoDetalhe>();

                    foreach (var j in Detalhe.spodocumentos_justificacao)
                    {
                        JustificacaoDetalhe i = new JustificacaoDetalhe();
                        i.Justificacao = j;

                        Item.LstJustificacoes.Add(i);
                    }

                    LstDetalhes.Add(Item);

                    /// "Guarda" os mensagem de isenção do IVA
                    if (Detalhe.cde_perciva != null)
                    {
                        // Only zero-rate lines add an exemption, and each cde_codti is kept once
                        // however many lines use it. Lines with a null rate or a null code add
                        // nothing.
                        if (Detalhe.cde_perciva.Value == 0)
                        {
                            /// Valida se o IVA ou taxa é valido
                            if ((Detalhe.cde_codti != null) && (!IsencoesIVA.Any(I => I.IVACod == Detalhe.cde_codti.Value)))
                            {
                                IsencoesIVA.Add(new IsencaoIVA
                                {
                                    IVACod = Detalhe.cde_codti.Value,
                                    IVADescricao = Detalhe.spoiva.iva_descricao,
                                    IVAMotIsencao = Detalhe.spoiva.iva_motisencao
                                });
                            }
                        }
                    }


                }

                /// Se existir pelo menos um IVA atribuido alimenta a objecto de IVA's
                if ((master.spodocumentos_iva != null) && (master.spodocumentos_iva.Count > 0))
                {
                    // The per-bucket totals are reset only when the document has IVA rows.
                    // Otherwise IVA stays null and the totals keep their default of zero.
                    IVA = new List<IVAMaster>();
                    IncIVA0 = 0M;
                    IncIVA6 = 0M;
                    IncIVA13 = 0M;
                    IncIVA23 = 0M;
                    ValIVA0 = 0M;
                    ValIVA6 = 0M;
                    ValIVA13 = 0M;
                    ValIVA23 = 0M;

                    foreach (var Item in master.spodocumentos_iva)
                    {
                        IVAMaster IMstr = new IVAMaster();

                        IMstr.IVA = Item;

                        IVA.Add(IMstr);

                        // The code comparison ignores case through ToUpper. Rows with any other
                        // code are still added to IVA but are left out of every bucket total. ISE
                        // goes to the IncIVA0/ValIVA0 totals, RED to the 6 totals, INT to the 13
                        // totals and NOR to the 23 totals.
                        if (Item.diva_codtaxa.ToUpper() == "ISE")
                        {
                            // A null incidence or value counts as zero. For example, two NOR rows
                            // with incidence 100 and 50 give IncIVA23 = 150.
                            IncIVA0 = IncIVA0 + (Item.diva_incidencia ?? 0m);

                            // For ISE rows, a missing spoiva is loaded by diva_ivacod. The tax
                            // value is added only when that row resolves, but the incidence above
                            // is always added.
                            if (Item.spoiva == null)
                            {
                                Item.spoiva = ctxTrans.spoiva.Find(Item.diva_ivacod.Value);
                            }

                            if (Item.spoiva != null)
                            {
                                ValIVA0 = ValIVA0 + (Item.diva_valoriva ?? 0m);
                            }
                        }
                        else if (Item.diva_codtaxa.ToUpper() == "RED")
                        {
                            IncIVA6 = IncIVA6 + (Item.diva_incidencia ?? 0m);
                            ValIVA6 = ValIVA6 + (Item.diva_valoriva ?? 0m);
                        }
                        else if (Item.diva_codtaxa.ToUpper() == "INT")
                        {
                            IncIVA13 = IncIVA13 + (Item.diva_incidencia ?? 0m);
                            ValIVA13 = ValIVA13 + (Item.diva_valoriva ?? 0m);
                        }
                        else if (Item.diva_codtaxa.ToUpper() == "NOR")
                        {
                            IncIVA23 = IncIVA23 + (Item.diva_incidencia ?? 0m);
                            ValIVA23 = ValIVA23 + (Item.diva_valoriva ?? 0m);
                        }
                    }
                }


                ///PAGAMENTOS
                if ((master.spodocumentos_mpag != null) && (master.spodocumentos_mpag.Count > 0))
                {
                    MPags = new List<MPagMaster>();
                    // DescricaoMPagamento and MPags stay null when the document has no payment
                    // methods.
                    DescricaoMPagamento = "";

                    foreach (var Item in master.spodocumentos_mpag)
                    {
                        MPagMaster MPMstr = new MPagMaster();

                        MPMstr.MPag = Item;
                        MPags.Add(MPMstr);

                        // The payment acronyms are joined with commas. For two methods "NU" and
                        // "MB" the loop builds "NU,MB,", and the Substring below drops the last
                        // comma to give "NU,MB".
                        DescricaoMPagamento = DescricaoMPagamento + Item.mpag_sigla + ",";
                    }

                    // This is only reached when at least one payment exists, so the string ends in
                    // a comma and is never shorter than one character.
                    DescricaoMPagamento = DescricaoMPagamento.Substring(0, DescricaoMPagamento.Length - 1);
                }

                ///ORDENA ISENÇÃO DE IVA
                if ((IsencoesIVA != null) && (IsencoesIVA.Count > 0))
                {
                    // Exemptions are sorted by IVA code so that the printed list does not depend
                    // on the order of the detail lines.
                    IsencoesIVA = IsencoesIVA.OrderBy(I => I.IVACod).ToList();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Only a context opened by this constructor is disposed. Any error while disposing
                // is ignored so it cannot hide the result or the original exception.
                if (criouContexto)
                {
                    try
                    {
                        ctxTrans.Dispose();
                    }
                    catch { }
                }
            }
        }
    }

    /// <summary>
    /// This wraps one IVA row of the document for the report.
    /// </summary>
    [Serializable]
    public class IVAMaster
    {
        #region Atributos Base

        /// <summary>
        /// Atributo <see cref="IVA"/>
        /// </summary>
        private spodocumentos_iva _IVA;

        #endregion

        #region Propriedades Base

        /// <summary>
        /// Obtém ou define a <see cref="IVA"/>
        /// </summary>
        public spodocumentos_iva IVA { get => _IVA; set => _IVA = value; }

        #endregion
    }

    /// <summary>
    /// This is one exemption shown on the document, keyed by IVA code. MasterDocumento keeps at
    /// most one per code.
    /// </summary>
    [Serializable]
    public class IsencaoIVA
    {
        #region Atributos

        /// <summary>
        /// Atributo <see cref="IVACod"/>
        /// </summary>
        private int _IVACod;

        /// <summary>
        /// Atributo <see cref="IVADescricao"/>
        /// </summary>
        private string _IVADescricao;

        /// <summary>
        /// Atributo <see cref="IVAMotIsencao"/>
        /// </summary>
        private string _IVAMotIsencao;

        #endregion

        #region Propriedades

        /// <summary>
        /// Obtém ou define a <see cref="IVACod"/>
        /// </summary>
        public int IVACod { get => _IVACod; set => _IVACod = value; }

        /// <summary>
        /// Obtém ou define a <see cref="IVADescricao"/>
        /// </summary>
        public string IVADescricao { get => _IVADescricao; set => _IVADescricao = value; }

        /// <summary>
        /// Obtém ou define a <see cref="IVAMotIsencao"/>
        /// </summary>
        public string IVAMotIsencao { get => _IVAMotIsencao; set => _IVAMotIsencao = value; }

        #endregion
    }

    /// <summary>
    /// This wraps one payment method row of the document.
    /// </summary>
    [Serializable]
    public class MPagMaster
    {
        #region Atributos Base

        /// <summary>
        /// Atributo <see cref="MPag"/>
        /// </summary>
        private spodocumentos_mpag _MPag;

        #endregion

        #region Propriedades Base

        /// <summary>
        /// Obtém ou define a <see cref="MPag"/>
        /// </summary>
        public spodocumentos_mpag MPag { get => _MPag; set => _MPag = value; }

        #endregion
    }

    /// <summary>
    /// These are the issuing company data. The logo fields are not filled by MasterDocumento.
    /// </summary>
    [Serializable]
    public class EmpresaMaster
    {
        #region Atributos Base

        /// <summary>
        /// Atributo <see cref="Empresa"/>
        /// </summary>
        private spo_selectEmpresa_Result _Empresa;

        /// <summary>
        /// Atributo <see cref="LogoEmpresa"/> (Bianry)
        /// </summary>
        private byte[] _LogoEmpresa;

        /// <summary>
        /// Atributo <see cref="LogoPath"/>
        /// </summary>
        private string _LogoPath;

        #endregion

        #region Propriedades Base

        /// <summary>
        /// Obtém ou define a <see cref="Empresa"/>
        /// </summary>
        public spo_selectEmpresa_Result Empresa { get => _Empresa; set => _Empresa = value; }

        /// <summary>
        /// Obtém ou define a <see cref="LogoEmpresa"/>
        /// </summary>
        public byte[] LogoEmpresa { get => _LogoEmpresa; set => _LogoEmpresa = value; }

        /// <summary>
        /// Obtém ou define a <see cref="LogoPath"/>
        /// </summary>
        public string LogoPath { get => _LogoPath; set => _LogoPath = value; }

        #endregion
    }

    /// <summary>
    /// This wraps the centre row used on the document.
    /// </summary>
    [Serializable]
    public class CentroMaster
    {
        #region Atributos Base

        /// <summary>
        /// Atributo <see cref="Centro"/>
        /// </summary>
        private spocentros _Centro;

        #endregion

        #region Propriedades Base

        /// <summary>
        /// Obtém ou define a <see cref="Centro"/>
        /// </summary>
        public spocentros Centro { get => _Centro; set => _Centro = value; }

        #endregion
    }

    /// <summary>
    /// These are payment reference data. The shown constructor does not set them, so callers assign
    /// DadosMB.
    /// </summary>
    [Serializable]
    public class PagamentoMB
    {
        #region Atributos

        /// <summary>
        /// Atributo <see cref="Entidade"/>
        /// </summary>
        private string _entidade;

        /// <summary>
        /// Atributo <see cref="Referencia"/>
        /// </summary>
        private string _referencia;

        /// <summary>
        /// Atributo <see cref="Montante"/>
        /// </summary>
        private string _montante;

        /// <summary>
        /// Atributo <see cref="InicioPagamento"/>
        /// </summary>
        private DateTime _inicioPagamento;

        /// <summary>
        /// Atributo <see cref="TerminoPagamento"/>
        /// </summary>
        private DateTime _terminoPagamento;

        /// <summary>
        /// Atributo <see cref="ReferenciaUL"/>
        /// </summary>
        private string _referenciaUL;

        #endregion

        #region Propriedades

        /// <summary>
        /// Obtém ou define a <see cref="Entidade"/>
        /// </summary>
        public string Entidade { get => _entidade; set => _entidade = value; }

        /// <summary>
        /// Obtém ou define a <see cref="Referencia"/>
        /// </summary>
        public string Referencia { get => _referencia; set => _referencia = value; }

        /// <summary>
        /// Obtém ou define a <see cref="Montante"/>
        /// </summary>
        public string Montante { get => _montante; set => _montante = value; }

        /// <summary>
        /// Obtém ou define a <see cref="InicioPagamento"/>
        /// </summary>
        public DateTime InicioPagamento { get => _inicioPagamento; set => _inicioPagamento = value; }

        /// <summary>
        /// Obtém ou define a <see cref="TerminoPagamento"/>
        /// </summary>
        public DateTime TerminoPagamento { get => _terminoPagamento; set => _terminoPagamento = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ReferenciaUL"/>
        /// </summary>
        public string ReferenciaUL { get => _referenciaUL; set => _referenciaUL = value; }

        #endregion
    }

    /// <summary>
    /// This holds the documents to print together with the report settings.
    /// </summary>
    [Serializable]
    public class DocPrint
    {
        #region Atributos

        /// <summary>
        /// Atributo <see cref="ReportToPrint"/>
        /// </summary>
        private string _ReportToPrint;

        /// <summary>
        /// Atributo <see cref="ReportOrigin"/>
        /// </summary>
        private string _ReportOrigin;

        /// <summary>
        /// Atributo <see cref="Documentos"/>
        /// </summary>
        private List<MasterDocumento> _Documentos;

        /// <summary>
        /// Atributo <see cref="SufixoNomeFicheicheiro"/>
        /// </summary>
        private string _SufixoNomeFicheicheiro;

        /// <summary>
        /// Atributo <see cref="ReportLimits"/>
        /// </summary>
        private List<Limite> _ReportLimits;

        /// <summary>
        /// Atributo <see cref="ReporDataSource"/>
        /// </summary>
        private object _ReportDataSource;

        /// <summary>
        /// Atributo <see cref="ReportParameter1"/>
        /// </summary>
        private object _ReportParameter1;

        /// <summary>
        /// Atributo <see cref="AutoExport"/>
        /// </summary>
        private ReportFormats _AutoExport;

        /// <summary>
        /// Atributo <see cref="SendEmail"/>
        /// </summary>
        private bool? _sendEmail;

        /// <summary>
        /// Atributo <see cref="EmailUserID"/>
        /// </summary>
        private Guid? _emailUserID;

        /// <summary>
        /// Atributo <see cref="AT_SOFTWARE_CERTIFICATE_NUMBER"/>
        /// </summary>
        public const string AT_SOFTWARE_CERTIFICATE_NUMBER = "1567";

        #endregion

        #region Propriedades
        /// <summary>
        /// Obtém ou define a <see cref="ReportToPrint"/>
        /// </summary>
        public string ReportToPrint { get => _ReportToPrint; set => _ReportToPrint = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ReportOrigin"/>
        /// </summary>
        public string ReportOrigin { get => _ReportOrigin; set => _ReportOrigin = value; }

        /// <summary>
        /// Obtém ou define a <see cref="Documentos"/>
        /// </summary>
        public List<MasterDocumento> Documentos { get => _Documentos; set => _Documentos = value; }

        /// <summary>
        /// Obtém ou define a <see cref="SufixoNomeFicheicheiro"/>
        /// </summary>
        public string SufixoNomeFicheicheiro { get => _SufixoNomeFicheicheiro; set => _SufixoNomeFicheicheiro = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ReportLimits"/>
        /// </summary>
        public List<Limite> ReportLimits { get => _ReportLimits; set => _ReportLimits = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ReporDataSource"/>
        /// </summary>
        public object ReporDataSource { get => _ReportDataSource; set => _ReportDataSource = value; }

        /// <summary>
        /// Obtém ou define a <see cref="AutoExport"/>
        /// </summary>
        public ReportFormats AutoExport { get => _AutoExport; set => _AutoExport = value; }

        /// <summary>
        /// Obtém ou define a <see cref="ReportParameter1"/>
        /// </summary>
        public object ReportParameter1 { get => _ReportParameter1; set => _ReportParameter1 = value; }

        /// <summary>
        /// Obtém ou define a <see cref="SendEmail"/>
        /// </summary>
        public bool? SendEmail { get => _sendEmail; set => _sendEmail = value; }

        /// <summary>
        /// Obtém ou define a <see cref="EmailUserID"/>
        /// </summary>
        public Guid? EmailUserID { get => _emailUserID; set => _emailUserID = value; }
        #endregion

        /// <summary>
        /// Constói uma <see cref="DocPrint"/>
        /// </summary>
        /// <param name="oESDataModel"></param>
        /// <param name="Master"></param>
        /// <param name="TDoc"></param>
        /// <param name="Empresa"></param>
        /// <param name="Centro"></param>
        public DocPrint(ESDataModel oESDataModel, spodocumentos_master Master, spotdocumentos TDoc, spo_selectEmpresa_Result Empresa, spocentros Centro)
        {
            Documentos = new List<MasterDocumento>();

            // A single document is built as copy number 1 and shares the caller's context. When
            // that context is null, the document opens and disposes its own.
            MasterDocumento Documento = new MasterDocumento(oESDataModel, Master, TDoc, Empresa, Centro, 1);
            Documentos.Add(Documento);
        }

        public DocPrint()
        {
            // The list always starts empty so that callers can add documents without a null check.
            Documentos = new List<MasterDocumento>();
        }

        public List<MasterDocumento> GetDocumentsToPrint()
        {
            // This returns the live list, not a copy, so changes made by the caller affect this
            // DocPrint.
            return this.Documentos;
        }
    }
}
