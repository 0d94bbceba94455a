/*
 * Builds financial documents, stores them under the next number of their series, and loads or
 * prints them again. A Prepare overload must run first, since the lines and tax summary it fills
 * are what SaveToDatabase writes. There are three sources: the client's selected debts, lines of
 * an issued document being reversed, and the lines of a service-payment issue. Each fills the
 * client data through GetMaster, then the lines, then the tax summary through GetTaxes.
 * SaveToDatabase numbers, maps, optionally signs and inserts the document, and reports failure
 * through Result instead of throwing. GetFromDatabase reuses the reversal overload and then undoes
 * its reversal links, and GetPDF builds on GetFromDatabase.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Interfaces.FinancialDocument;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using static ESPORT.BLLv3.ClientDebts.ClientDebts;

namespace ESPORT.BLLv3.Documents
{
    /// <summary>
    /// Outcome of the last step run on a financial document.
    /// </summary>
    public class FinancialDocumentResult
    {
        /// <summary>
        /// SaveToDatabase sets this on any exception, and GetFromDatabase sets it when no document
        /// matches. The methods here only ever set it to true.
        /// </summary>
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
    }

    [Serializable]
    public class FinancialDocumentLine : IFinancialDocumentLine
    {
        public Guid Id { get; set; }
        public Guid? OriginalDetailId { get; set; }
        public Guid? InscriptionId { get; set; }
        public bool? Is13Month { get; set; }
        public bool? PartialCharge { get; set; }
        public string Description { get; set; }
        public string DescriptionExtended { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitaryPrice { get; set; }
        public int? DiscountCode { get; set; }
        public decimal? DiscountPercentage { get; set; }
        public int? FamilyDiscountCode { get; set; }
        public decimal? FamilyDiscountPercentage { get; set; }
        public int? PromotionDiscountCode { get; set; }
        public decimal? PromotionDiscountPercentage { get; set; }
        public int? QuantityDiscountCode { get; set; }
        public decimal? QuantityDiscountPercentage { get; set; }
        public decimal? FineValue { get; set; }
        public int? TaxId { get; set; }
        public decimal TaxValue { get; set; }
        public int? NumberOfSessions { get; set; }
        public string Observations { get; set; }
        public DateTime? DebtStart { get; set; }
        public DateTime? DebtEnd { get; set; }
        public string InscriptionType { get; set; }
        public string Document { get; set; }
        public int? ReversalDocumentCompanyId { get; set; }
        public string ReversalDocumentDelegationId { get; set; }
        public string ReversalDocumentId { get; set; }
        public int? ReversalDocumentNumber { get; set; }
        public decimal? DiscountTotal { get; set; }
        public decimal? Total { get; set; }
        public List<IFinancialDocumentJustification> Justifications { get; set; }
    }

    [Serializable]
    public class FinancialDocumentJustification : IFinancialDocumentJustification
    {
        public Guid? Id { get; set; }
        public string YearMonth { get; set; }
        public string YearMonthDeferred { get; set; }
        public Guid? DetailId { get; set; }
        public int? TaxCode { get; set; }
        public decimal? TaxPercentage { get; set; }
        public int? DiscountCode { get; set; }
        public decimal? DiscountPercentage { get; set; }
        public int? FamilyDiscountCode { get; set; }
        public decimal? FamilyDiscountPercentage { get; set; }
        public int? PromotionalDiscountCode { get; set; }
        public decimal? PromotionalDiscountPercentage { get; set; }
        public int? QuantityDiscountCode { get; set; }
        public decimal? QuantityDiscountPercentage { get; set; }
        public decimal? DiscountValue { get; set; }
        public decimal? QuantityDiscountValue { get; set; }
        public decimal? FineValue { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? UnitariPrice { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? CollectIn { get; set; }
        public string PosteriorDescription { get; set; }
        /// <summary>
        /// Quantity times price is rounded to cents away from zero, and then the discount, quantity
        /// discount and fine are added as they stand. A reduction therefore has to be held as a
        /// negative amount to lower the total. Example: 3 × 10.335 = 31.005, which rounds to 31.01;
        /// with a discount of -3.10 the total is 27.91.
        /// </summary>
        public decimal? Total => Math.Round(Quantity.GetValueOrDefault() * UnitariPrice.GetValueOrDefault(), 2, MidpointRounding.AwayFromZero)
                                 + DiscountValue.GetValueOrDefault() + QuantityDiscountValue.GetValueOrDefault() + FineValue.GetValueOrDefault();
    }

    [Serializable]
    public class FinancialDocumentTax : IFinancialDocumentTax
    {
        public int Id { get; set; }
        public string Region { get; set; }
        public string Type { get; set; }
        public decimal Percentage { get; set; }
        public decimal BaseValue { get; set; }
        /// <summary>
        /// Tax is computed on the base and rounded to cents away from zero. Example: a base of
        /// 10.05 at 6% gives 0.603, which rounds to 0.60.
        /// </summary>
        public decimal? Value => Math.Round(BaseValue * Percentage / 100, 2, MidpointRounding.AwayFromZero);
    }

    [Serializable]
    public class FinancialDocumentPayment : IFinancialDocumentPayment
    {
        public int Id { get; set; }
        public string Initials { get; set; }
        public string Number { get; set; }
        public string Entity { get; set; }
        public int? SDDIssueNumber { get; set; }
        public DateTime? Date { get; set; }
        public decimal? Value { get; set; }
    }

    public partial class FinancialDocument
    {
        public int? CompanyId { get; private set; }
        public string DelegationId { get; private set; }
        public string DocumentId { get; private set; }
        public int? DocumentNumber { get; private set; }
        public DateTime? IssueDate { get; private set; }
        public string IssueReason { get; private set; }
        public Guid? IndividualId { get; private set; }
        public Guid? EntityId { get; private set; }
        public string ClientName { get; private set; }
        public string ClientCountry { get; private set; }
        public string ClientVATNumber { get; private set; }
        public string ClientAddress { get; private set; }
        public string ClientZipCode { get; private set; }
        public int? ClientCardNumber { get; private set; }
        public string ClientCardLetter { get; private set; }
        public Guid? Seller { get; private set; }
        public string IssueObservations { get; private set; }
        public Guid? UserId { get; private set; }
        public int? ReversalDocumentCompanyId { get; private set; }
        public string ReversalDocumentDelegationId { get; private set; }
        public string ReversalDocumentId { get; private set; }
        public int? ReversalDocumentNumber { get; private set; }
        public bool? CanIssue { get; private set; }
        public byte[] PDF { get; private set; }
        public List<IFinancialDocumentLine> Details { get; private set; } = new List<IFinancialDocumentLine>();
        public List<IFinancialDocumentTax> TaxData { get; private set; } = new List<IFinancialDocumentTax>();
        public List<IFinancialDocumentPayment> PaymentData { get; set; }
        public FinancialDocumentResult Result { get; private set; } = new FinancialDocumentResult();
        /// <summary>
        /// When true, SaveToDatabase skips signing, skips attaching the lines to the master's
        /// collection, and skips invoice integration.
        /// </summary>
        private bool ParallelTables { get; set; }

        public FinancialDocument()
        {
        }

        /// <summary>
        /// The seller defaults to the issuing user. SaveToDatabase stores Seller, falling back to
        /// UserId when Seller is null.
        /// </summary>
        public FinancialDocument(int companyId, string delegationId, string documentId, Guid? userId, bool parallelTables = false, string observations = null)
        {
            CompanyId = companyId;
            DelegationId = delegationId;
            DocumentId = documentId;
            UserId = userId;
            Seller = userId;
            ParallelTables = parallelTables;
            IssueObservations = observations;
        }

        /// <summary>
        /// Records at document level which issued document this one reverses. The per-line reversal
        /// references are set separately by the reversal Prepare.
        /// </summary>
        public FinancialDocument(int companyId, string delegationId, string documentId, Guid? userId, bool parallelTables, string observations,
                                 int? reversalCompanyId, string reversalDelegationId, string reversalDocumentId, int? reversalNumber)
            : this(companyId, delegationId, documentId, userId, parallelTables, observations)
        {
            ReversalDocumentCompanyId = reversalCompanyId;
            ReversalDocumentDelegationId = reversalDelegationId;
            ReversalDocumentId = reversalDocumentId;
            ReversalDocumentNumber = reversalNumber;
        }

        /// <summary>
        /// Builds the document from the client's selected debts.
        /// </summary>
        public void Prepare(DebtsMaster debts, List<spoiva> lstTaxes = null)
        {
            // GetTaxes must come last, because it groups the lines that GetDetails has just
            // filled.
            GetMaster(debts);
            GetDetails(debts);
            GetTaxes(lstTaxes);
        }

        /// <summary>
        /// Builds the document that reverses the given lines of an issued document.
        /// </summary>
        public void Prepare(List<spodocumentos_detalhe> details, List<spoiva> lstTaxes = null)
        {
            // An empty list makes First throw. The master of the first line supplies the client
            // and the reversal reference for every line, so all lines are expected to come from
            // one document.
            var master = details.First().spodocumentos_master;
            // The cast to object lets ?? choose between two entity types: the individual when the
            // document has one, otherwise the entity.
            GetMaster((object)master.spoindividuos ?? master.spoentidades);
            Details = details.Select(d => (IFinancialDocumentLine)new FinancialDocumentLine
            {
                // Each reversal line gets a fresh id, while OriginalDetailId keeps the issued
                // line's id. The Reversal* fields point back to the issued document. Total uses
                // the same formula as a justification's Total.
                Id = Guid.NewGuid(),
                OriginalDetailId = d.cde_id,
                InscriptionId = d.cde_insid,
                Description = d.cde_descricao,
                DescriptionExtended = d.cde_descricao2,
                Quantity = d.cde_quant.GetValueOrDefault(),
                UnitaryPrice = d.cde_punit.GetValueOrDefault(),
                DiscountCode = d.cde_descod,
                DiscountPercentage = d.cde_desperc,
                FamilyDiscountCode = d.cde_desfamcod,
                FamilyDiscountPercentage = d.cde_desfamperc,
                PromotionDiscountCode = d.cde_desprocod,
                PromotionDiscountPercentage = d.cde_desproperc,
                QuantityDiscountCode = d.cde_desqtcod,
                QuantityDiscountPercentage = d.cde_desqtperc,
                FineValue = d.cde_valormulta,
                TaxId = d.cde_codti,
                TaxValue = d.cde_perciva.GetValueOrDefault(),
                NumberOfSessions = d.cde_nsessoes,
                Observations = d.cde_obs,
                DiscountTotal = d.cde_valordesconto,
                ReversalDocumentCompanyId = master.cma_empid,
                ReversalDocumentDelegationId = master.cma_centro,
                ReversalDocumentId = master.cma_codtd,
                ReversalDocumentNumber = master.cma_numero,
                Total = Math.Round(d.cde_quant.GetValueOrDefault() * d.cde_punit.GetValueOrDefault(), 2, MidpointRounding.AwayFromZero) + d.cde_valordesconto.GetValueOrDefault() + d.cde_valormulta.GetValueOrDefault(),
                Justifications = new List<IFinancialDocumentJustification>()
            }).ToList();
            // Builds the tax summary over the copied lines, using their stored tax rates.
            GetTaxes(lstTaxes);
        }

        /// <summary>
        /// Builds the document from the lines of a service-payment issue (MB reference, MB WAY).
        /// </summary>
        public void Prepare(spoPagServEmissoesDetalhes debts, List<spoiva> lstTaxes)
        {
            // The context is opened only for the lookups and is closed before GetTaxes, which may
            // open its own.
            using (ESDataModel db = EFLoader.LoadInstance())
            {
                // The individual is loaded with its cards when psd_indid is set; otherwise the
                // entity is looked up by psd_entid. Either lookup may give null to GetMaster.
                GetMaster(debts.psd_indid.HasValue ? (object)db.spoindividuos.Include(p => p.spocartoes).FirstOrDefault(p => p.ind_id == debts.psd_indid)
                                                   : db.spoentidades.FirstOrDefault(p => p.ent_id == debts.psd_entid));
                Details = new List<IFinancialDocumentLine>();
                foreach (var item in debts.spoPagServEmissoesJustificacoes)
                {
                    // Document refers to the enrolment's source document as
                    // centre.company-type-number, with the company padded to three digits. Company
                    // 7 of centre "LIS", type "FT", number 12 gives "LIS.007-FT-12". Without a
                    // company it is empty. Total is the issue's debt value as stored, not
                    // recomputed.
                    var detail = new FinancialDocumentLine
                    {
                        Id = Guid.NewGuid(),
                        InscriptionId = item.psj_insid,
                        Is13Month = item.psj_E13,
                        Document = item.psj_insempid.HasValue ? $"{item.psj_insdoccentro}.{item.psj_insempid.Value.ToString("000")}-{item.psj_insdoccodtd}-{item.psj_insdocnumero}" : "",
                        Quantity = item.psj_quant.GetValueOrDefault(),
                        UnitaryPrice = item.psj_punit,
                        FineValue = item.psj_valormulta,
                        TaxId = item.psj_codti,
                        TaxValue = item.psj_perciva.GetValueOrDefault(),
                        DebtStart = item.psj_dtinicioperiodo,
                        DebtEnd = item.psj_dtterminoperiodo,
                        DiscountTotal = item.psj_valordesconto,
                        Total = item.psj_valordivida
                    };
                    // Each line gets exactly one justification that mirrors it, with the deferred
                    // year-month equal to the year-month.
                    detail.Justifications = new List<IFinancialDocumentJustification>
                    {
                        new FinancialDocumentJustification
                        {
                            Id = Guid.NewGuid(),
                            DetailId = detail.Id,
                            YearMonth = item.psj_anomes,
                            YearMonthDeferred = item.psj_anomes,
                            TaxCode = item.psj_codti,
                            TaxPercentage = item.psj_perciva,
                            DiscountValue = item.psj_valordesconto,
                            QuantityDiscountValue = item.psj_valordescquant,
                            FineValue = item.psj_valormulta,
                            Quantity = item.psj_quant,
                            UnitariPrice = item.psj_punit,
                            StartDate = item.psj_dtinicioperiodo,
                            EndDate = item.psj_dtterminoperiodo,
                            CollectIn = item.psj_acobrarem,
                            PosteriorDescription = item.psj_descricaoposterior
                        }
                    };
                    // Runs only after the single justification exists, so that its rounded total
                    // can be made to match the line's Total.
                    JustificationsErrorCorrection(detail);
                    // The text comes from the fee of the line's enrolment; it is null when the
                    // enrolment or fee is not found, and then only the period is left.
                    detail.Description = GetDetailDescription(detail, db.spoinscricoes.FirstOrDefault(p => p.ins_id == item.psj_insid)?.spotaxas?.tax_descricao);
                    Details.Add(detail);
                }
            }
            // Builds the tax summary from the lines assembled above.
            GetTaxes(lstTaxes);
        }

        /// <summary>
        /// Numbers, signs and stores the prepared document, then hands it to the invoice integrator.
        /// </summary>
        public void SaveToDatabase(ESDataModel db = null, DbContextTransaction transaction = null, bool print = true, List<spoiva> lstTaxes = null, IInvoiceIntegrator invoiceIntegrator = null, IDataIntegrator dataIntegrator = null)
        {
            // Only a context created here is disposed at the end. A caller's context stays open
            // for the caller to use or dispose.
            bool ownContext = db == null;
            if (ownContext)
                db = EFLoader.LoadInstance();
            try
            {
                var conf = new ESPORT.BLL.Configuration();
                // Configuration entry 200 supplies the last argument of the next-number query.
                conf.GetConf(200);
                var next = db.spo_selectDocumentoProximo(CompanyId, DelegationId, DocumentId, conf.Value).FirstOrDefault();
                // A series with no next-number setting ends the save here. The catch below turns
                // this into Result.Error, and no rows are written.
                if (next == null || next.TDO_NPROXIMO == null)
                    throw new Exception(Resources.Internal.Naoseencontradefinidaaconfiguracaoparaaserie_P_Centro_TipodeDocumento_P_doDocumentoaemitir);

                // The number and issue date are fixed before any row is built, because every row
                // carries them. They stay set on this object even if a later step fails.
                DocumentNumber = next.TDO_NPROXIMO.Value;
                IssueDate = DateTime.Now;

                var details = new List<spodocumentos_detalhe>();
                var justifications = new List<spodocumentos_justificacao>();
                // Order numbers start at 1 and follow the order of Details; GetFromDatabase sorts
                // the lines by them when reloading.
                int order = 0;
                foreach (var line in Details)
                {
                    details.Add(new spodocumentos_detalhe
                    {
                        cde_id = line.Id, cde_cdeid = line.OriginalDetailId, cde_empid = CompanyId, cde_centro = DelegationId, cde_codtd = DocumentId, cde_numero = DocumentNumber,
                        cde_nordem = ++order, cde_insid = line.InscriptionId, cde_descricao = line.Description, cde_descricao2 = line.DescriptionExtended,
                        cde_quant = line.Quantity, cde_punit = line.UnitaryPrice, cde_descod = line.DiscountCode, cde_desperc = line.DiscountPercentage,
                        cde_desfamcod = line.FamilyDiscountCode, cde_desfamperc = line.FamilyDiscountPercentage, cde_desprocod = line.PromotionDiscountCode,
                        cde_desproperc = line.PromotionDiscountPercentage, cde_desqtcod = line.QuantityDiscountCode, cde_desqtperc = line.QuantityDiscountPercentage,
                        cde_valormulta = line.FineValue, cde_valordesconto = line.DiscountTotal, cde_codti = line.TaxId, cde_perciva = line.TaxValue,
                        cde_nsessoes = line.NumberOfSessions, cde_obs = line.Observations, cde_estempid = line.ReversalDocumentCompanyId,
                        cde_estcentro = line.ReversalDocumentDelegationId, cde_estcodtd = line.ReversalDocumentId, cde_estnumero = line.ReversalDocumentNumber
                    });
                    // A line without justifications stores none. A justification without an id
                    // gets a new one, and each justification row is tied to its line by the line's
                    // id.
                    foreach (var j in line.Justifications ?? new List<IFinancialDocumentJustification>())
                        justifications.Add(new spodocumentos_justificacao
                        {
                            jus_id = j.Id ?? Guid.NewGuid(), jus_cdeid = line.Id, jus_anomes = j.YearMonth, jus_anomesdif = j.YearMonthDeferred, jus_codti = j.TaxCode,
                            jus_perciva = j.TaxPercentage, jus_descod = j.DiscountCode, jus_desperc = j.DiscountPercentage, jus_desfamcod = j.FamilyDiscountCode,
                            jus_desfamperc = j.FamilyDiscountPercentage, jus_desprocod = j.PromotionalDiscountCode, jus_desproperc = j.PromotionalDiscountPercentage,
                            jus_desqtcod = j.QuantityDiscountCode, jus_desqtperc = j.QuantityDiscountPercentage, jus_valordesconto = j.DiscountValue,
                            jus_valordescquant = j.QuantityDiscountValue, jus_valormulta = j.FineValue, jus_quant = j.Quantity, jus_punit = j.UnitariPrice,
                            jus_dtinicio = j.StartDate, jus_dttermino = j.EndDate
                        });
                }

                // With no PaymentData this stays null rather than becoming an empty list.
                var paymentMethods = PaymentData?.Select(p => new spodocumentos_mpag
                {
                    mpag_id = Guid.NewGuid(), mpag_empid = CompanyId, mpag_centro = DelegationId, mpag_codtd = DocumentId, mpag_numero = DocumentNumber,
                    mpag_mpid = p.Id, mpag_sigla = p.Initials, mpag_mpnumero = p.Number, mpag_entidade = p.Entity, mpag_data = p.Date, mpag_valor = p.Value,
                    mpag_dtinsert = DateTime.Now
                }).ToList();

                // One tax row per summary entry; its tax value is computed from Percentage and
                // BaseValue.
                var taxes = TaxData.Select(t => new spodocumentos_iva
                {
                    diva_id = Guid.NewGuid(), diva_empid = CompanyId, diva_centro = DelegationId, diva_codtd = DocumentId, diva_numero = DocumentNumber,
                    diva_ivacod = t.Id, diva_codregiao = t.Region, diva_codtaxa = t.Type, diva_perciva = t.Percentage, diva_incidencia = t.BaseValue, diva_valoriva = t.Value
                }).ToList();

                // Gross is the rounded quantity times price plus fine, with discounts kept apart
                // in cma_desconto. Example: 2 × 7.50 and 1 × 4.99 with a 1.00 fine give 15.00 +
                // 5.99 = 20.99.
                var gross = Details.Sum(p => Math.Round(p.Quantity * p.UnitaryPrice, 2, MidpointRounding.AwayFromZero) + p.FineValue.GetValueOrDefault());
                // DocumentNumber.Value cannot fail here because it was set above. The seller falls
                // back to the user, and to an empty Guid when both are null.
                var master = new spodocumentos_master
                {
                    cma_empid = CompanyId.GetValueOrDefault(), cma_centro = DelegationId, cma_codtd = DocumentId, cma_numero = DocumentNumber.Value, cma_motivo = IssueReason,
                    cma_indid = IndividualId, cma_entid = EntityId, cma_nome = ClientName, cma_pais = ClientCountry, cma_nif = ClientVATNumber,
                    cma_morada = ClientAddress, cma_codpostal = ClientZipCode, cma_visnum = ClientCardNumber, cma_visstr = ClientCardLetter,
                    cma_iliquido = gross, cma_desconto = Details.Sum(p => p.DiscountTotal.GetValueOrDefault()), cma_obs = IssueObservations,
                    cma_vendedor = Seller ?? UserId.GetValueOrDefault(), cma_opinsert = UserId, cma_dataemi = IssueDate, cma_status = true
                };
                if (!ParallelTables)
                {
                    // Signing uses the same next-number row that supplied the document number. The
                    // lines are attached to the master's collection only on this path.
                    Documentos.SignIssuedDocument(ref db, next, master);
                    details.ForEach(p => master.spodocumentos_detalhe.Add(p));
                }

                // The master is passed by ref, so the instance used for integration is whatever
                // the insert leaves in it.
                InsertDocumentIntoDatabase(db, ref master, details, justifications, paymentMethods, taxes, print);

                if (!ParallelTables)
                    InvoiceIntegration(db, master, invoiceIntegrator);
            }
            catch (Exception ex)
            {
                // No exception leaves this method, so callers must check Result.Error after
                // saving.
                Result.Error = true;
                Result.ErrorMessage = ex.Message;
            }
            finally
            {
                // Disposes only the context opened at the top of this method.
                if (ownContext)
                    db.Dispose();
            }
        }

        /// <summary>
        /// Loads an issued document with its lines, taxes and payments.
        /// </summary>
        public void GetFromDatabase(int companyId, string delegationId, string documentId, int documentNumber)
        {
            using (ESDataModel db = EFLoader.LoadInstance())
            {
                // A document is identified by company, centre, type and number; its lines, tax
                // rows and payment rows are loaded together with it.
                var master = db.spodocumentos_master.Include(p => p.spodocumentos_detalhe).Include(p => p.spodocumentos_iva).Include(p => p.spodocumentos_mpag)
                               .FirstOrDefault(p => p.cma_empid == companyId && p.cma_centro == delegationId && p.cma_codtd == documentId && p.cma_numero == documentNumber);
                if (master == null)
                {
                    // When no document matches, the properties keep their previous values.
                    Result.Error = true;
                    Result.ErrorMessage = Resources.Internal.OIDIndicadoNaoEValido;
                    return;
                }
                CompanyId = master.cma_empid;
                DelegationId = master.cma_centro;
                DocumentId = master.cma_codtd;
                DocumentNumber = master.cma_numero;
                IssueDate = master.cma_dataemi;
                IssueReason = master.cma_motivo;
                IndividualId = master.cma_indid;
                EntityId = master.cma_entid;
                ClientName = master.cma_nome;
                ClientCountry = master.cma_pais;
                ClientVATNumber = master.cma_nif;
                ClientAddress = master.cma_morada;
                ClientZipCode = master.cma_codpostal;
                ClientCardNumber = master.cma_visnum;
                ClientCardLetter = master.cma_visstr;
                Seller = master.cma_vendedor;
                IssueObservations = master.cma_obs;
                UserId = master.cma_opinsert;
                // Reuses the reversal Prepare to copy the lines, so a document with no lines makes
                // it throw. That Prepare also builds a tax summary, which is replaced below by the
                // stored tax rows.
                Prepare(master.spodocumentos_detalhe.OrderBy(p => p.cde_nordem).ToList());
                // Undoes what the reversal Prepare did: each line gets back its stored id, and the
                // reference to this same document as a reversed one is cleared.
                Details.ForEach(p => { p.Id = p.OriginalDetailId.Value; p.OriginalDetailId = null; p.ReversalDocumentCompanyId = null; p.ReversalDocumentDelegationId = null; p.ReversalDocumentId = null; p.ReversalDocumentNumber = null; });
                // The stored tax rows replace the summary computed from the lines, so the values
                // saved with the document win over a recalculation.
                TaxData = master.spodocumentos_iva.Select(t => (IFinancialDocumentTax)new FinancialDocumentTax { Id = t.diva_ivacod.GetValueOrDefault(), Region = t.diva_codregiao, Type = t.diva_codtaxa, Percentage = t.diva_perciva.GetValueOrDefault(), BaseValue = t.diva_incidencia.GetValueOrDefault() }).ToList();
                PaymentData = master.spodocumentos_mpag.Select(p => (IFinancialDocumentPayment)new FinancialDocumentPayment { Id = p.mpag_mpid.GetValueOrDefault(), Initials = p.mpag_sigla, Number = p.mpag_mpnumero, Entity = p.mpag_entidade, Date = p.mpag_data, Value = p.mpag_valor }).ToList();
            }
        }

        /// <summary>
        /// Loads an issued document and prints it to PDF.
        /// </summary>
        public void GetPDF(int companyId, string delegationId, string documentId, int documentNumber, List<spoiva> lstTaxes, string language)
        {
            // A failed load leaves PDF unchanged and Result.Error set.
            GetFromDatabase(companyId, delegationId, documentId, documentNumber);
            if (Result.Error)
                return;
            using (var documents = new Documents())
            {
                // The document key joins company, centre, type and number with dashes, such as
                // "7-LIS-FT-12". Only the first returned document is used.
                var document = documents.GetDocuments($"{companyId}-{delegationId}-{documentId}-{documentNumber}", new ESPORT.Contracts.DocumentInputParameters { Language = language, MergeAllToOne = true }).FirstOrDefault();
                // The printed document arrives as base64 text and is decoded here; PDF is null
                // when nothing was returned.
                PDF = document?.PDF == null ? null : Convert.FromBase64String(document.PDF);
            }
        }

        /// <summary>
        /// One tax line per tax code, over the lines' totals.
        /// </summary>
        private void GetTaxes(List<spoiva> lstTaxes)
        {
            // With no tax table given, every tax row is loaded, so callers that save many
            // documents can pass the list in once.
            if (lstTaxes == null)
                using (ESDataModel db = EFLoader.LoadInstance())
                    lstTaxes = db.spoiva.ToList();

            // Lines are grouped by tax code, and lines with no code form one group with Id 0. The
            // rate comes from the group's first line. The base divides each tax-inclusive total by
            // one plus its rate, then rounds the sum. Example: totals of 123.00 and 61.50 at 23%
            // give 100.00 + 50.00 = 150.00.
            TaxData = Details.GroupBy(p => p.TaxId).Select(g =>
            {
                var iva = lstTaxes.FirstOrDefault(p => p.iva_cod == g.Key);
                return (IFinancialDocumentTax)new FinancialDocumentTax
                {
                    Id = g.Key.GetValueOrDefault(),
                    Region = iva?.iva_codregiao,
                    Type = iva?.iva_codtaxa,
                    Percentage = g.First().TaxValue,
                    BaseValue = Math.Round(g.Sum(p => p.Total.GetValueOrDefault() / (1 + p.TaxValue / 100)), 2, MidpointRounding.AwayFromZero)
                };
            }).ToList();
            // A document with no lines is marked as not issuable.
            CanIssue = Details.Any();
        }

        /// <summary>
        /// The line's description: the debt's own text followed by the period it charges.
        /// </summary>
        private string GetDetailDescription(IFinancialDocumentLine detail, string description)
        {
            // The period is appended only when both dates are present. A null description leaves
            // just a leading space and the bracketed dates.
            if (detail.DebtStart.HasValue && detail.DebtEnd.HasValue)
                return $"{description} ({detail.DebtStart.Value:yyyy-MM-dd} - {detail.DebtEnd.Value:yyyy-MM-dd})";
            return description;
        }

        /// <summary>
        /// With a single justification its values must match the line's, so the rounding
        /// difference between the line total and the justification total goes into its discount.
        /// </summary>
        private void JustificationsErrorCorrection(IFinancialDocumentLine detail)
        {
            // Only a line with exactly one justification and a known Total is corrected.
            if (detail.Justifications == null || detail.Justifications.Count != 1 || !detail.Total.HasValue)
                return;

            var justification = detail.Justifications.First();
            // Example: a line total of 10.00 with a justification of 3 × 3.335 gives 10.005, which
            // rounds to 10.01. The difference of -0.01 goes into the discount, bringing the
            // justification total back to 10.00.
            var difference = detail.Total.Value - justification.Total.GetValueOrDefault();
            if (difference != 0)
                justification.DiscountValue = justification.DiscountValue.GetValueOrDefault() + difference;
        }

        /// <summary>
        /// Copies the values of the properties that source and target share by name and type.
        /// </summary>
        private static void CopyTo(object source, object target)
        {
            // Only writable target properties are filled, taking the source property of the same
            // name whose type fits. Properties missing from the source are left as they are.
            foreach (var targetProperty in target.GetType().GetProperties().Where(p => p.CanWrite))
            {
                var sourceProperty = source.GetType().GetProperty(targetProperty.Name);
                if (sourceProperty != null && targetProperty.PropertyType.IsAssignableFrom(sourceProperty.PropertyType))
                    targetProperty.SetValue(target, sourceProperty.GetValue(source));
            }
        }
    }
}
