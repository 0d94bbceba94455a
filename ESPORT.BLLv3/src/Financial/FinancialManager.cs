/*
 * Assembles an individual's financial picture: outstanding debts, any open payment-service (MB)
 * reference, any direct-debit (SDD) reference, an optional invoice extract, quantity discounts and
 * online payment methods. GetFinancial does most of the work: it fetches leaf debt rows through
 * Dividas, rolls values up by ParentID, finds open SDD and payment-service records tied to the
 * same enrollments, loads providers through the shared center cache, and maps everything into
 * contract objects. GetSDDReference first filters debts through GetDebtsList, which drops rows
 * whose company-grouped totals are negative, and then resolves the SDD state through GetSDD. The
 * static Spocentros cache is filled on first use and shared by every instance.
 */
using ESPORT.BLL;
using static ESPORT.BLL.Dividas;
using ESPORT.BLLv3.Debts;
using ESPORT.BLLv3.Documents;
using ESPORT.BLLv3.Enrollments;
using ESPORT.BLLv3.PaymentMethods;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using PaymentType = ESPORT.Enums.PaymentType;
using Shared.Pagamentos.Interfaces;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using Shared.Printing.ClassLibrary1;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.ServiceModel.Web;
using System.Net;
using System.Globalization;
using ESPORT.Resources;

namespace ESPORT.BLLv3.Financial
{
    /// <summary>
    /// The financial manager class.
    /// Inherits BaseManager.
    /// </summary>
    public class FinancialManager : BaseManager
    {
        /// <summary>
        /// Gets or sets the spocentros.
        /// </summary>
        /// <value>
        /// The spocentros.
        /// </value>
        public static IEnumerable<spocentros> Spocentros { get; set; }

        /// <summary>
        /// Account-situation codes on a return record that GetSDD treats as a successful
        /// collection; a concluded return with any other code makes the debit cancelled. Contains
        /// does an exact string match, so a code with extra spaces or different padding will not
        /// match.
        /// </summary>
        private static string[] SDD_SUCCESS = new string[] { "00", "0000", "100" };

        /// <summary>
        /// Gets the financial.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="input">The input.</param>
        /// <returns>The financial for an indId</returns>
        public Contracts.Financial GetFinancial(string id, FinancialInputParameters input)
        {
            // Read once here and used only by the enrollments query in the no-debts branch; the
            // other queries read DateTime.Today or DateTime.Now themselves.
            var today = DateTime.Today;
            //Default information
            var financial = new Contracts.Financial
            {
                Currency = Resources.Internal.Currency,
                CurrencySymbol = Resources.Internal.CurrencySymbol
            };
            //Validation of request
            if (id == null)
            {
                // A null id fails with ExpectationFailed and a message localised to
                // input.Language. A non-null id that is not a valid Guid is not handled here; the
                // Guid constructor below throws FormatException for it.
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }
            //Preparing parameters
            var indID = new Guid(id);
            // Strips double quotes and tries the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss). If
            // that fails it tries a culture-dependent DateTime.TryParse on the raw string, with
            // the quotes still in it, and then falls back to the current time. A null DebtDate
            // fails both parses and so becomes DateTime.Now. The out variable d is reused by every
            // parse in this method.
            var debtDate = DateTime.TryParseExact(input.DebtDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out var d) ? d : DateTime.TryParse(input.DebtDate, out d) ? d : DateTime.Now;
            // The extract range is used only when ReturnExtract is true. A missing start or end
            // date becomes the current time, so omitting both asks for a range that begins and
            // ends now.
            var injectedExtractStartDate = DateTime.TryParseExact(input.ExtractStartDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out d) ? d : DateTime.TryParse(input.ExtractStartDate, out d) ? d : DateTime.Now;
            var injectedExtractEndDate = DateTime.TryParseExact(input.ExtractEndDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out d) ? d : DateTime.TryParse(input.ExtractEndDate, out d) ? d : DateTime.Now;


            // Only HierarchyLevel 2 rows are kept from each Dividas call, so this list starts out
            // holding leaf debt rows only.
            var lstDebts = new List<Spo_selectDividasIndividuo>();
            if (input.Debts == null || input.Debts.Count == 0)
            {
                // With no specific debts requested, every debt of the individual up to debtDate is
                // fetched in one call. The eighth argument is null here; the per-debt branch below
                // passes item.Id in that position to narrow the result to one debt.
                lstDebts = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, indID, DateTime.Now,
                    debtDate, null, null, null, true)
                    .Where(c => c.HierarchyLevel == 2)
                    .ToList();
            }
            else
            {
                foreach (var item in input.Debts)
                {
                    // Each requested debt is fetched with its own BillDate, parsed by the same
                    // fallback chain as DebtDate, so the requests can use different cut-off dates.
                    debtDate = DateTime.TryParseExact(item.BillDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out d) ? d : DateTime.TryParse(item.BillDate, out d) ? d : DateTime.Now;

                    var lstDebts1 = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, indID, DateTime.Now,
                        debtDate, null, null, item.Id, true)
                        .Where(c => c.HierarchyLevel == 2)
                        .ToList();

                    // A positive FreeUseValue replaces the computed BillValue of every row
                    // returned for that request. For example, FreeUseValue 15 with two returned
                    // rows gives both rows BillValue 15. BILL is set from HierarchyLevel == 2,
                    // which is true for every row here because of the filter above. A null or zero
                    // FreeUseValue leaves the stored values untouched.
                    if (item.FreeUseValue != null && item.FreeUseValue > decimal.Zero)
                    {
                        lstDebts1.ForEach(c =>
                        {
                            c.BillValue = item.FreeUseValue ?? decimal.Zero;
                            c.BILL = c.HierarchyLevel == 2;
                        });
                    }

                    // Results are appended without de-duplication, so a debt requested twice
                    // appears twice and counts twice in any later sum.
                    lstDebts.AddRange(lstDebts1);
                }
            }

            foreach (var item in lstDebts.Where(D => D.HierarchyLevel == 1))
            {
                // A level-1 row's value is the sum of the billed level-2 rows whose ParentID
                // equals its ListID. For example, children of 10 and 5 that are billed and one of
                // 3 that is not give 15.
                item.BillValue = lstDebts.ToList().Where(a => a.HierarchyLevel == 2 && a.ParentID == item.ListID && a.BILL).Sum(D => D.BillValue);
            }

            var total = decimal.Zero;
            foreach (var item in lstDebts.Where(D => D.HierarchyLevel == 0))
            {
                // A level-0 row sums the children whose ParentID matches its ListID. It counts all
                // level-1 children. It also counts level-2 children that either carry a document
                // code, or have an Avulso type with a Day unit and no ins_tipo (both compared
                // case-insensitively). The assignment expression stores the sum on the row and
                // also adds it to total.
                total += item.BillValue = lstDebts.ToList().Where(a => a.ParentID == item.ListID && (a.HierarchyLevel == 1 || (a.HierarchyLevel == 2 && a.Data.tax_tipo != null && a.Data.tax_unidmed != null && a.Data.tax_tipo.ToUpper() == Tax_Tipo.Avulso.ToString().ToUpper() && a.Data.tax_unidmed.ToUpper() == Tax_UnidMed.Day.ToString().ToUpper() && a.Data.ins_tipo == null) || (a.HierarchyLevel == 2 && a.Data.ins_doccodtd != null))).Sum(D => D.BillValue);
            }

            // Distinct enrollment ids of the debts. These restrict the SDD and payment-service
            // lookups below to records justified by the same enrollments. Every row must carry
            // ins_id, because .Value on a null throws InvalidOperationException.
            var lstInsc = lstDebts.Select(c => c.Data.ins_id.Value).Distinct().ToList();

            // Looks for the first open SDD detail for this individual. It must not be concluded
            // (null counts as not concluded), its batch must be active with a processing date of
            // today or later, and at least one justification must reference an enrollment in the
            // debt list. An empty debt list leaves lstInsc empty, so Any fails and sdd stays null.
            var sdd = db.spoSDDEmissoesDetalhes.AsNoTracking()
                     .FirstOrDefault(c =>
                         (c.sed_concluido == null || c.sed_concluido == false)
                         && c.spoSDDEmissoes.sdd_status == true
                         && c.spoSDDEmissoes.sdd_dataproc >= DateTime.Today
                         && c.sed_indid == indID
                         && c.spoSDDEmissoesJustificacoes.Any(j => lstInsc.Contains(j.sej_insid.Value)));


            // Looks for the first open payment-service detail for this individual. psd_concluido
            // must be 0, the detail and its batch must be active, the deadline must not have
            // passed, and a justification must reference one of the debt enrollments.
            var mb = db.spoPagServEmissoesDetalhes.AsNoTracking()
                     .FirstOrDefault(c =>
                        c.psd_concluido == 0
                        && c.psd_status == true
                        && c.spoPagServEmissoes.pse_status == true
                        && c.psd_datalimite >= DateTime.Now
                        && c.psd_indid == indID
                        && c.spoPagServEmissoesJustificacoes.Any(j => lstInsc.Contains(j.psj_insid.Value)));

            // If nothing matches the debts, falls back to any open detail for the individual whose
            // online payment method has the fixed provider name, whatever enrollments it
            // justifies.
            if (mb == null)
            {
                mb = db.spoPagServEmissoesDetalhes.AsNoTracking()
                     .FirstOrDefault(c =>
                        c.psd_concluido == 0
                        && c.psd_status == true
                        && c.spoPagServEmissoes.pse_status == true
                        && c.psd_datalimite >= DateTime.Now
                        && c.spomeiospagamento_online != null
                        && c.spomeiospagamento_online.mpo_provider == "SIBS CheckDigit"
                        && c.psd_indid == indID);
            }

            // Takes the four characters that follow the first four of the trimmed account number
            // and uses them as the bank id for the lookup. In an IBAN these are the characters
            // after the country code and check digits. Substring throws if the trimmed value is
            // shorter than eight characters.
            var banId = sdd?.sed_nib.Trim().Substring(4, 4);
            var ban = sdd != null ? db.bancos.FirstOrDefault(c => c.id_banco == banId) : null;

            // These three dictionaries are keyed by center id string and are filled by
            // GetProviders through ref. They stay null unless the condition below holds, and the
            // code after this handles null dictionaries.
            Dictionary<string, IMBPaymentsReferenceRequest> mbProviders = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> mbWayProviders = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> visaProviders = null;

            // Providers are loaded only when the found reference uses the PS method or the caller
            // asked for payment methods. They are built from every active online payment method
            // together with the cached centers.
            if (mb?.psd_mpid == (int)PaymentType.PS || input.ReturnPaymentMethods)
            {
                IEnumerable<spocentros> centers = GetCentersCached();
                ESPORT.BLLv3.PaymentMethods.PaymentMethods.GetProviders(db.spomeiospagamento_online.AsNoTracking().Where(c => c.mpo_status == true).ToList(), centers.ToList(), ref mbProviders, ref mbWayProviders, ref visaProviders);
            }

            //Get Extract
            if(input.ReturnExtract == true)
            {
                // Only the app type, device and language are carried from the financial request to
                // the document request.
                var documentInputParameters = new DocumentInputParameters()
                {
                    AppType = input.AppType,
                    DeviceId = input.DeviceId,
                    Language = input.Language
                };

                // GetExtracts returns the balance through its out parameter. IncludeFiles controls
                // whether a merged PDF is built for each invoice, which costs a document lookup
                // per invoice.
                financial.Invoices = GetExtracts(indID, injectedExtractStartDate, injectedExtractEndDate, documentInputParameters, out var saldo,input.IncludeFiles).ToList();
                financial.Saldo = saldo;
            }

            // For a PS-method reference, the entity, the reference left-padded to nine digits
            // (12345 becomes "000012345"), the deadline, the minimum value and the provider id are
            // filled in; for any other method they are null and PaymentType is set to 33.
            // Document-based debts are labelled as centre.company-code-number, where company is
            // the last three characters of "0000" followed by the id (7 gives "007", 12345 gives
            // "345"). Other debts use the tax description followed by a start date, written as a
            // short date for Dia or Semanal units and as month-year otherwise.
            financial.MBReference = mb != null ? new MBReference
            {
                Id = mb.psd_id,
                Entity = mb.psd_mpid == (int)PaymentType.PS ? mb.psd_entidade : (int?)null,
                Reference = mb.psd_mpid == (int)PaymentType.PS ? mb.psd_referencia.ToString().PadLeft(9, '0') : null,
                PaymentLimitDate = mb.psd_mpid == (int)PaymentType.PS ? mb.psd_datalimite : (DateTime?)null,
                Value = mb.psd_mpid == (int)PaymentType.PS ? mb.psd_valormin : (decimal?)null,
                SIBSId = mb.psd_mpid == (int)PaymentType.PS ? mb.psd_sibsid : null,
                PaymentType = mb.psd_mpid == (int)PaymentType.PS ? (int)PaymentType.PS : 33,
                Provider = mb.spomeiospagamento_online?.mpo_provider,
                Debts = mb.spoPagServEmissoesJustificacoes.OrderBy(c => c.spoinscricoes.spotaxas.tax_descricao).ThenBy(c => c.psj_dtinicioperiodo).Select(c => new UserDebts
                {
                    Bill = true,
                    BillValue = c.psj_valordivida ?? decimal.Zero,
                    Until = c.psj_dtinicioperiodo,
                    ShortDescription = c.spoinscricoes.ins_doccodtd != null ? Resources.Internal.Documento + " " + c.spoinscricoes.ins_doccentro + "." + ("0000" + c.spoinscricoes.ins_docempid.ToString()).Substring(("0000" + c.spoinscricoes.ins_docempid.ToString()).Length - 3) + "-" + c.spoinscricoes.ins_doccodtd + "-" + c.spoinscricoes.ins_docnumero : c.spoinscricoes.spotaxas.tax_descricao,
                    Description = c.spoinscricoes.ins_doccodtd != null ? Resources.Internal.Documento + " " + c.spoinscricoes.ins_doccentro + "." + ("0000" + c.spoinscricoes.ins_docempid.ToString()).Substring(("0000" + c.spoinscricoes.ins_docempid.ToString()).Length - 3) + "-" + c.spoinscricoes.ins_doccodtd + "-" + c.spoinscricoes.ins_docnumero : (ESPORT.Enums.Tax_UnidMed.Dia.ToString().Equals(c.spoinscricoes.spotaxas.tax_unidmed) || ESPORT.Enums.Tax_UnidMed.Semanal.ToString().Equals(c.spoinscricoes.spotaxas.tax_unidmed)) ? (c.spoinscricoes.spotaxas.tax_descricao + " (" + Resources.Internal.Apartirde + " " + DateUtilities.ShortDate(c.psj_dtinicioperiodo) + ")") : (c.spoinscricoes.spotaxas.tax_descricao + " (" + Resources.Internal.Apartirde + " " + DateUtilities.MonthYear(c.psj_dtinicioperiodo) + ")"),
                    EnrollmentId = c.psj_insid.Value,
                    PackageId = c.spoinscricoes.ins_pacid ?? c.spoinscricoes.ins_bilid,
                    HierarchyLevel = 2,
                    Tax = new Tax
                    {
                        Id = c.spoinscricoes.ins_txpid.Value,
                        Description = c.spoinscricoes.spotaxas.tax_descricao,
                        FreeUseIncrement = c.spoinscricoes.spotaxas.tax_ulvalorinc ?? decimal.Zero,
                        FreeUseMinimumValue = c.spoinscricoes.spotaxas.tax_ulvalorminimo ?? decimal.Zero,
                        MeasureUnitOfUse = c.spoinscricoes.spotaxas.tax_unidut,
                        Periodicity = c.spoinscricoes.spotaxas.tax_unidmed,
                        Type = c.spoinscricoes.spotaxas.tax_tipo,
                        Price = c.spoinscricoes.spotaxas.tax_preco,
                        Quantity = c.spoinscricoes.spotaxas.tax_quant,
                        MinimumAge = c.spoinscricoes.spotaxas.tax_idademin ?? 0,
                        MaximumAge = c.spoinscricoes.spotaxas.tax_idademax ?? 100,
                        Center = new Center
                        {
                            Id = c.spoinscricoes.spocenproj.cpr_cenid
                        },
                        Project = new Project
                        {
                            Id = c.spoinscricoes.spocenproj.spoprojectos.pro_id,
                            Name = c.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = c.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                            Objectives = c.spoinscricoes.spocenproj.spoprojectos.pro_objectivos,
                        },
                        PaymentPeriods = input.IncludePaymentPeriods ? Taxes.GetPaymentPeriods(c.spoinscricoes.spotaxas, c.spoinscricoes, input.Language) : null
                    }
                }).ToList()
            } : null;

            // An open SDD record is reported as sent, with bank name and SWIFT taken from the bank
            // lookup when one was found. The debts have the same shape that ConvertToSDDReference
            // builds, minus tax and project images. Without an open record, GetSDD works out the
            // state from the latest issued and return records, and may return null.
            financial.SDDReference = sdd != null ? new SDDReference
            {
                SDDState = DDState.SDD_Direct_Debit_sent,
                PaymentDate = sdd.spoSDDEmissoes.sdd_dataproc,
                Value = sdd.sed_valor,
                Reference = sdd.sed_referencia,
                BankName = ban?.nome_banco,
                IBAN = sdd.sed_nib.Trim().ToUpper(),
                SWIFT = ban?.bic_banco,
                Debts = sdd.spoSDDEmissoesJustificacoes.OrderBy(c => c.spoinscricoes.spotaxas.tax_descricao).ThenBy(c => c.sej_dtinicioperiodo).Select(c => new UserDebts
                {
                    Bill = true,
                    BillValue = c.sej_valorcobrar,
                    Until = c.sej_dtinicioperiodo,
                    ShortDescription = c.spoinscricoes.ins_doccodtd != null ? Resources.Internal.Documento + " " + c.spoinscricoes.ins_doccentro + "." + ("0000" + c.spoinscricoes.ins_docempid.ToString()).Substring(("0000" + c.spoinscricoes.ins_docempid.ToString()).Length - 3) + "-" + c.spoinscricoes.ins_doccodtd + "-" + c.spoinscricoes.ins_docnumero : c.spoinscricoes.spotaxas.tax_descricao,
                    Description = c.spoinscricoes.ins_doccodtd != null ? Resources.Internal.Documento + " " + c.spoinscricoes.ins_doccentro + "." + ("0000" + c.spoinscricoes.ins_docempid.ToString()).Substring(("0000" + c.spoinscricoes.ins_docempid.ToString()).Length - 3) + "-" + c.spoinscricoes.ins_doccodtd + "-" + c.spoinscricoes.ins_docnumero : ((ESPORT.Enums.Tax_UnidMed.Dia.ToString().Equals(c.spoinscricoes.spotaxas.tax_unidmed)
                        || ESPORT.Enums.Tax_UnidMed.Semanal.ToString().Equals(c.spoinscricoes.spotaxas.tax_unidmed)) ? (c.spoinscricoes.spotaxas.tax_descricao + " (" + Resources.Internal.Apartirde + " " + DateUtilities.ShortDate(c.sej_dtinicioperiodo) + ")") : (c.spoinscricoes.spotaxas.tax_descricao + " (" + Resources.Internal.Apartirde + " " + DateUtilities.MonthYear(c.sej_dtinicioperiodo) + ")")),
                    EnrollmentId = c.sej_insid.Value,
                    PackageId = c.spoinscricoes.ins_pacid ?? c.spoinscricoes.ins_bilid,
                    HierarchyLevel = 2,
                    Tax = new Tax
                    {
                        Id = c.spoinscricoes.ins_txpid.Value,
                        Description = c.spoinscricoes.spotaxas.tax_descricao,
                        FreeUseIncrement = c.spoinscricoes.spotaxas.tax_ulvalorinc ?? decimal.Zero,
                        FreeUseMinimumValue = c.spoinscricoes.spotaxas.tax_ulvalorminimo ?? decimal.Zero,
                        MeasureUnitOfUse = c.spoinscricoes.spotaxas.tax_unidut,
                        Periodicity = c.spoinscricoes.spotaxas.tax_unidmed,
                        Type = c.spoinscricoes.spotaxas.tax_tipo,
                        Price = c.spoinscricoes.spotaxas.tax_preco,
                        Quantity = c.spoinscricoes.spotaxas.tax_quant,
                        MinimumAge = c.spoinscricoes.spotaxas.tax_idademin ?? 0,
                        MaximumAge = c.spoinscricoes.spotaxas.tax_idademax ?? 100,
                        Center = new Center
                        {
                            Id = c.spoinscricoes.spocenproj.cpr_cenid
                        },
                        Project = new Project
                        {
                            Id = c.spoinscricoes.spocenproj.spoprojectos.pro_id,
                            Name = c.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = c.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                            Objectives = c.spoinscricoes.spocenproj.spoprojectos.pro_objectivos,
                        },
                        PaymentPeriods = input.IncludePaymentPeriods ? Taxes.GetPaymentPeriods(c.spoinscricoes.spotaxas, c.spoinscricoes, input.Language) : null
                    }
                }).ToList()
            } : GetSDD(indID, lstDebts);

            // For every app type other than IxreVik_Android and IxreVik_iPhone, a processed debit
            // is removed from the response; those two app types still receive it.
            if (input.AppType != (int)AppTypes.IxreVik_Android && input.AppType != (int)AppTypes.IxreVik_iPhone)
            {
                if (financial.SDDReference != null && financial.SDDReference.SDDState == DDState.SDD_Direct_Debit_processed)
                {
                    financial.SDDReference = null;
                }
            }

            // Quantity defaults to 1 and Id defaults to Guid.Empty when ListID is missing. When
            // EXISTENABD is not true and ins_tipo is null, the enrollment id is taken from
            // ins_renovoude if present, else from ins_id; otherwise ins_id is used.
            // QuantityDiscounts is null when the row defines no discount tier.
            financial.UserDebts = lstDebts.Select(p => new UserDebts
            {
                Bill = p.BILL,
                BillValue = p.BillValue,
                Quantity = p.Data.QUANTIDADEDIVIDA ?? 1,
                UnitaryDiscount = p.Data.UNITARIOCOMDESCONTO,
                Until = p.Data.TERMINODIVIDA,
                ShortDescription = p.DescriptionToPresent,
                Description = p.DescriptionToPresent,
                EnrollmentId = (!(p.Data.EXISTENABD ?? false) && p.Data.ins_tipo == null ? p.Data.ins_renovoude ?? p.Data.ins_id : p.Data.ins_id).Value,
                PackageId = p.Data.ins_pacid ?? p.Data.ins_bilid,
                HierarchyLevel = p.HierarchyLevel,
                Id = p.ListID ?? Guid.Empty,
                ParentID = p.ParentID,
                QuantityDiscounts = ParseQuantityDiscount(p),
                Tax = new Tax
                {
                    Id = p.Data.ins_txpid ?? Guid.Empty,
                    Description = p.Data.tax_descricao,
                    FreeUseIncrement = p.Data.tax_ulvalorinc ?? decimal.Zero,
                    FreeUseMinimumValue = p.Data.tax_ulvalorminimo ?? decimal.Zero,
                    MeasureUnitOfUse = p.Data.tax_unidut,
                    Periodicity = p.Data.tax_unidmed,
                    Type = p.Data.tax_tipo,
                    Price = p.Data.tax_preco,
                    Quantity = p.Data.tax_quant,
                    Center = new Center
                    {
                        Id = p.Data.cpr_cenid
                    },
                    PaymentPeriods = input.IncludePaymentPeriods ? Taxes.GetPaymentPeriods(p.Data, input.Language) : null
                }
            }).ToList();


            // This stays null when there are debts. It is only filled when there are none, and
            // then drives both the quantity discounts and the payment-method lookup below.
            List<spocenproj> projects = null;

            if (financial.UserDebts != null && financial.UserDebts.Any())
            {
                // With debts present, the discounts are derived from the mapped debts themselves.
                financial.QuantityDiscounts = DebtsManager.QuantityDiscounts(financial.UserDebts);
            }
            else
            {
                // Without debts, the center-projects come from the individual's active,
                // uncancelled enrollments that end today or later and have a Mensal tax. Distinct
                // removes repeated center-projects.
                projects = db.spoinscricoes
                    .AsNoTracking()
                    .Where(e => e.ins_indid == indID
                    && e.ins_status == true
                    && e.ins_termino >= today
                    && e.ins_jacancelou != true
                    && e.spotaxas.tax_unidmed == ESPORT.Enums.Tax_UnidMed.Mensal.ToString())
                    .Select(e => e.spocenproj)
                    .Distinct()
                    .ToList();

                financial.QuantityDiscounts = DebtsManager.QuantityDiscounts(projects);
            }

            // Offers one MBWay method when the reference uses the PS method and an MBWay provider
            // is registered for the center of the first justification's enrollment; otherwise the
            // result is an empty list, never null. The provider lookup is repeated for each field,
            // and every repeat uses the same center key.
            financial.UpdatePaymentMethods = mb?.psd_mpid == (int)PaymentType.PS && mbWayProviders != null && mbWayProviders.Any(c => c.Value != null && c.Key == mb.spoPagServEmissoesJustificacoes.FirstOrDefault().spoinscricoes.spocenproj.cpr_cenid) ? new List<PaymentMethod> {
                                                                                    new PaymentMethod
                                                                                    {
                                                                                        // Provider is the provider type's namespace with the
                                                                                        // "Shared.Pagamentos." prefix removed, so a type in
                                                                                        // Shared.Pagamentos.X yields "X".
                                                                                        Id = mbWayProviders.FirstOrDefault(c => c.Value != null && c.Key == mb.spoPagServEmissoesJustificacoes.FirstOrDefault().spoinscricoes.spocenproj.cpr_cenid).Value.MBWayBaseRequest.MPO_ID,
                                                                                        Description = mbWayProviders.FirstOrDefault(c => c.Value != null && c.Key == mb.spoPagServEmissoesJustificacoes.FirstOrDefault().spoinscricoes.spocenproj.cpr_cenid).Value.MBWayBaseRequest.MPO_Descricao,
                                                                                        Provider = mbWayProviders.FirstOrDefault(c => c.Value != null && c.Key == mb.spoPagServEmissoesJustificacoes.FirstOrDefault().spoinscricoes.spocenproj.cpr_cenid).Value.GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                                                                                        PaymentType = (int)PaymentType.MBWay,
                                                                                        PaymentTypeDescription = External.MBWay,
                                                                                        MBWayMinutesToAccept = mbWayProviders.FirstOrDefault(c => c.Value != null && c.Key == mb.spoPagServEmissoesJustificacoes.FirstOrDefault().spoinscricoes.spocenproj.cpr_cenid).Value.MBWayBaseRequest.ValidadeMinutos
                                                                                    }
                                                                                } : new List<PaymentMethod>();

            // Methods come from the debts' centers, or from the enrollment projects when there are
            // no debts. If neither has entries, OnlinePaymentMethods keeps whatever value the
            // contract gives it by default.
            if (input.ReturnPaymentMethods)
            {
                if (financial.UserDebts != null && financial.UserDebts.Any())
                {
                    financial.OnlinePaymentMethods = GetOnlinePaymentMethods(mbProviders, mbWayProviders, financial.UserDebts.Select(e => e.Tax.Center.Id));
                }
                else if (projects != null && projects.Any())
                {
                    financial.OnlinePaymentMethods = GetOnlinePaymentMethods(mbProviders, mbWayProviders, projects.Select(e => e.cpr_cenid));
                }
            }

            
            
            // Every part not requested or not found stays null or empty; no error is raised for an
            // individual with no debts.
            return financial;
        }
        /// <summary>
        /// Gets the payment methods available to pay any financial for an indId.
        /// </summary>
        /// <param name="id">The entitys identifier.</param>
        /// <param name="request">The request.</param>
        /// <returns>Returns the available payment methods to pay any financial bill for an indId.</returns>
        public Contracts.Financial GetPaymentMethods(string id, FinancialInputParameters request)
        {
            //Default information
            var financial = new Contracts.Financial
            {
                Currency = Resources.Internal.Currency,
                CurrencySymbol = Resources.Internal.CurrencySymbol
            };

            // These dictionaries are filled by GetProviders below and are keyed by center id
            // string.
            Dictionary<string, IMBPaymentsReferenceRequest> mbProviders = null;
            Dictionary<string, IMBWayPaymentsReferenceRequest> mbWayProviders = null;
            Dictionary<string, IVisaPaymentsReferenceRequest> visaProviders = null;

            // Centers given explicitly in the request take precedence over the individual's
            // enrollments.
            IEnumerable<string> centerIds = request.Centers;

            if (centerIds == null || !centerIds.Any())
            {
                // The individual's enrollments are consulted only when no centers were given and
                // the id parses as a Guid. An unparseable id leaves centerIds as it was.
                if (Guid.TryParse(id, out Guid indid))
                {
                    // The Enrollments instance is disposed at the end of this block.
                    using (var b = new ESPORT.BLLv3.Enrollments.Enrollments())
                    {
                        var l = b.GetUserEnrollments(indid, new EnrollmentInputParameters());
                        // A null enrollment result leaves centerIds null, and it is passed on as
                        // it is.
                        centerIds = l?.Select(e => e.CenterId)?.ToArray();
                    }
                }
            }

            IEnumerable<spocentros> centers = GetCentersCached();
            // Unlike GetFinancial, this method always loads the providers.
            ESPORT.BLLv3.PaymentMethods.PaymentMethods.GetProviders(db.spomeiospagamento_online.AsNoTracking().Where(c => c.mpo_status == true).ToList(), centers.ToList(), ref mbProviders, ref mbWayProviders, ref visaProviders);

            // A method is offered only when exactly one provider of that kind matches the centers;
            // see GetOnlinePaymentMethods.
            financial.OnlinePaymentMethods = GetOnlinePaymentMethods(mbProviders, mbWayProviders, centerIds);

            return financial;
        }

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <param name="docId">The document identifier.</param>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public Contracts.Document GetDocument(string docId, DocumentInputParameters input)
        {
            // A null id fails with ExpectationFailed and a message localised to input.Language.
            if (docId == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            // The Documents instance is created here and is not disposed.
            var d = new ESPORT.BLLv3.Documents.Documents();

            // Every document that matches docId contributes its PDF, and the PDFs are merged in
            // the order GetDocuments returns them.
            var lstFiles = d.GetDocuments(docId, input).Select(p => p.PDF).ToList();
            var replaceWithFpdf = PDFItextSharp.MergePDF(lstFiles);

            return new Contracts.Document
            {
                PDF = replaceWithFpdf
            };
        }

        /// <summary>
        /// Gets the SDDR eference.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public SDDReference GetSDDReference(string id, FinancialInputParameters input)
        {
            // A null id fails with ExpectationFailed; an invalid Guid string throws in the
            // constructor below.
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }
            //Preparing parameters
            var indID = new Guid(id);

            SDDReference sddReference = null;

            // Uses the same parse chain as GetFinancial: the sortable pattern without quotes, then
            // culture-dependent parsing, then the current time.
            var debtDate = DateTime.TryParseExact(input.DebtDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out var d) ? d : DateTime.TryParse(input.DebtDate, out d) ? d : DateTime.Now;

            // Unlike GetFinancial, the debts here pass through GetDebtsList. That filter drops
            // rows whose company totals are negative and marks every remaining row as billed.
            var lstDebts = GetDebtsList(indID, input.Debts, debtDate);

            // The enrollment ids tie the SDD lookup to these debts; an empty list means no open
            // record can match.
            var lstInsc = lstDebts.Select(c => c.Data.ins_id.Value).Distinct().ToList();

            // Uses the same open-record criteria as GetFinancial: not concluded, active batch,
            // processing date today or later, and justified by one of the enrollments.
            var sdd = db.spoSDDEmissoesDetalhes.AsNoTracking()
                      .FirstOrDefault(c =>
                            (c.sed_concluido == null || c.sed_concluido == false)
                            && c.spoSDDEmissoes.sdd_status == true
                            && c.spoSDDEmissoes.sdd_dataproc >= DateTime.Today
                            && c.sed_indid == indID
                            && c.spoSDDEmissoesJustificacoes.Any(j => lstInsc.Contains(j.sej_insid.Value)));

            // Without an open record, the state is derived from the issued and return history in
            // GetSDD, which may return null.
            if (sdd == null)
            {
                sddReference = GetSDD(indID, lstDebts);
            }
            else
            {
                // The bank id is the four characters after the first four of the trimmed account
                // number. This throws if the value is shorter than eight characters.
                var banId = sdd.sed_nib.Trim().Substring(4, 4);
                var ban = db.bancos.FirstOrDefault(c => c.id_banco == banId);

                // This path can include base64 tax and project images, which the GetFinancial path
                // never adds.
                sddReference = ConvertToSDDReference(sdd, ban, input.IncludeTaxImages, input.IncludePaymentPeriods, input.Language);
            }

            return sddReference;
        }

        /// <summary>
        /// Maps an open SDD detail to a reference in the sent state, returning null for a null
        /// detail. Debts are built from its justifications ordered by tax description and then
        /// period start. When includeTaxImages is set, each debt costs one image query for its tax
        /// plus a read of its project image.
        /// </summary>
        private SDDReference ConvertToSDDReference(spoSDDEmissoesDetalhes sdd, bancos ban, bool includeTaxImages, bool includePaymentPeriods, string language)
        {
            // Stays null when sdd is null, so callers receive null rather than an empty reference.
            SDDReference sddReference = null;

            if (sdd != null)
            {
                // Descriptions follow the same rules as in GetFinancial. MinimumAge defaults to 0
                // and MaximumAge to 100 when the tax leaves them unset.
                sddReference = new SDDReference
                {
                    SDDState = DDState.SDD_Direct_Debit_sent,
                    PaymentDate = sdd.spoSDDEmissoes.sdd_dataproc,
                    Value = sdd.sed_valor,
                    Reference = sdd.sed_referencia,
                    BankName = ban?.nome_banco,
                    IBAN = sdd.sed_nib.Trim().ToUpper(),
                    SWIFT = ban?.bic_banco,
                    Debts = sdd.spoSDDEmissoesJustificacoes.OrderBy(c => c.spoinscricoes.spotaxas.tax_descricao).ThenBy(c => c.sej_dtinicioperiodo).Select(c => new UserDebts
                    {
                        Bill = true,
                        BillValue = c.sej_valorcobrar,
                        Until = c.sej_dtinicioperiodo,
                        ShortDescription = c.spoinscricoes.ins_doccodtd != null ? Resources.Internal.Documento + " " + c.spoinscricoes.ins_doccentro + "." + ("0000" + c.spoinscricoes.ins_docempid.ToString()).Substring(("0000" + c.spoinscricoes.ins_docempid.ToString()).Length - 3) + "-" + c.spoinscricoes.ins_doccodtd + "-" + c.spoinscricoes.ins_docnumero : c.spoinscricoes.spotaxas.tax_descricao,
                        Description = c.spoinscricoes.ins_doccodtd != null ? Resources.Internal.Documento + " " + c.spoinscricoes.ins_doccentro + "." + ("0000" + c.spoinscricoes.ins_docempid.ToString()).Substring(("0000" + c.spoinscricoes.ins_docempid.ToString()).Length - 3) + "-" + c.spoinscricoes.ins_doccodtd + "-" + c.spoinscricoes.ins_docnumero : ((ESPORT.Enums.Tax_UnidMed.Dia.ToString().Equals(c.spoinscricoes.spotaxas.tax_unidmed)
                            || ESPORT.Enums.Tax_UnidMed.Semanal.ToString().Equals(c.spoinscricoes.spotaxas.tax_unidmed)) ? (c.spoinscricoes.spotaxas.tax_descricao + " (" + Resources.Internal.Apartirde + " " + DateUtilities.ShortDate(c.sej_dtinicioperiodo) + ")") : (c.spoinscricoes.spotaxas.tax_descricao + " (" + Resources.Internal.Apartirde + " " + DateUtilities.MonthYear(c.sej_dtinicioperiodo) + ")")),
                        EnrollmentId = c.sej_insid.Value,
                        PackageId = c.spoinscricoes.ins_pacid ?? c.spoinscricoes.ins_bilid,
                        HierarchyLevel = 2,
                        Tax = new Tax
                        {
                            Id = c.spoinscricoes.ins_txpid.Value,
                            Description = c.spoinscricoes.spotaxas.tax_descricao,
                            FreeUseIncrement = c.spoinscricoes.spotaxas.tax_ulvalorinc ?? decimal.Zero,
                            FreeUseMinimumValue = c.spoinscricoes.spotaxas.tax_ulvalorminimo ?? decimal.Zero,
                            MeasureUnitOfUse = c.spoinscricoes.spotaxas.tax_unidut,
                            Periodicity = c.spoinscricoes.spotaxas.tax_unidmed,
                            Type = c.spoinscricoes.spotaxas.tax_tipo,
                            Price = c.spoinscricoes.spotaxas.tax_preco,
                            Quantity = c.spoinscricoes.spotaxas.tax_quant,
                            MinimumAge = c.spoinscricoes.spotaxas.tax_idademin ?? 0,
                            MaximumAge = c.spoinscricoes.spotaxas.tax_idademax ?? 100,
                            Image = includeTaxImages ? FileUtilities.ToBase64(db.spotaximages.FirstOrDefault(i => i.txi_taxid == c.spoinscricoes.ins_txpid)?.txi_image) : null,
                            Center = new Center
                            {
                                Id = c.spoinscricoes.spocenproj.cpr_cenid
                            },
                            Project = new Project
                            {
                                Id = c.spoinscricoes.spocenproj.spoprojectos.pro_id,
                                Name = c.spoinscricoes.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                                ImageId = c.spoinscricoes.spocenproj.spoprojectos.pro_logo,
                                Image = includeTaxImages ? FileUtilities.ToBase64(c.spoinscricoes.spocenproj.spoprojectos.spoproimages?.proi_image) : null,
                                Objectives = c.spoinscricoes.spocenproj.spoprojectos.pro_objectivos,
                            },
                            PaymentPeriods = includePaymentPeriods ? Taxes.GetPaymentPeriods(c.spoinscricoes.spotaxas, c.spoinscricoes, language) : null
                        }
                    }).ToList()
                };
            }

            // Either null or a reference built from the given detail; ban may be null, which
            // leaves BankName and SWIFT null.
            return sddReference;
        }

        /// <summary>
        /// Gets the debts list.
        /// </summary>
        /// <param name="indID">The ind identifier.</param>
        /// <param name="debts">The debts.</param>
        /// <param name="debtsDate">The debts date.</param>
        /// <returns></returns>
        private List<Spo_selectDividasIndividuo> GetDebtsList(Guid indID, List<DebtInputParameters> debts, DateTime debtsDate)
        {
            // The fetch loop matches GetFinancial's, except that every request uses the shared
            // debtsDate instead of a per-debt BillDate.
            var lstDebts = new List<Spo_selectDividasIndividuo>();
            if (debts == null || debts.Count == 0)
            {
                // With no specific debts requested, all leaf debts of the individual up to
                // debtsDate are fetched.
                lstDebts = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, indID, DateTime.Now,
                    debtsDate, null, null, null, true)
                    .Where(c => c.HierarchyLevel == 2)
                    .ToList();
            }
            else
            {
                foreach (var item in debts)
                {
                    // Each requested debt is fetched separately by its id, and the results are
                    // appended without removing duplicates.
                    var lstDebts1 = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, indID, DateTime.Now,
                        debtsDate, null, null, item.Id, true)
                        .Where(c => c.HierarchyLevel == 2)
                        .ToList();

                    // A positive FreeUseValue overrides BillValue on every returned row and marks
                    // it billed.
                    if (item.FreeUseValue != null && item.FreeUseValue > decimal.Zero)
                    {
                        lstDebts1.ForEach(c =>
                        {
                            c.BillValue = item.FreeUseValue ?? decimal.Zero;
                            c.BILL = c.HierarchyLevel == 2;
                        });
                    }

                    lstDebts.AddRange(lstDebts1);
                }
            }

            // LstColEmpresas maps each collaborator id to a company and is built below from the
            // enrollments that have no document.
            List<ColaboradoresEmpresa> LstColEmpresas = null;

            // oFac holds the billed leaf rows that are tied to a document.
            var oFac = lstDebts.Where(c => c.Data.ins_doccodtd != null && c.HierarchyLevel == 2 && c.BILL == true).ToList();

            // Groups the document rows by document company and keeps the groups whose total is
            // negative. For example, rows of 20 and -50 for company 3 total -30, so company 3 is
            // kept.
            var dvGrp = oFac.GroupBy(c => c.Data.ins_docempid).Select(c => new DividasGroup(c.First().Data.ins_docempid, c.Sum(s => s.BillValue))).Where(c => c.Total < 0).ToList();

            // Removes every row whose enrollment matches a document row in a negative-total
            // company. In the example both the 20 and the -50 rows go, while positive-total
            // companies keep all their rows.
            lstDebts.RemoveAll(a => oFac.Any(f => f.Data.ins_id == a.Data.ins_id && dvGrp.Any(g => g.EmpId == f.Data.ins_docempid)));

            // oInsc holds the billed leaf rows with no document; it is taken after the removal
            // above.
            var oInsc = lstDebts.Where(c => c.Data.ins_doccodtd == null && c.HierarchyLevel == 2 && c.BILL == true).ToList();

            // LstColEmpresas was just set to null, so this block builds it.
            if (LstColEmpresas == null || LstColEmpresas.Count < 0)
            {

                // Distinct ins_ptindid values, null included, so rows without a collaborator share
                // one entry.
                var colaboradores = oInsc.Select(e => e.Data.ins_ptindid).Distinct();
                LstColEmpresas = new List<ColaboradoresEmpresa>();
                foreach (var coll in colaboradores)
                {
                    ColaboradoresEmpresa thisColaborador = new ColaboradoresEmpresa();

                    thisColaborador.IdColaborador = coll;
                    if (thisColaborador.IdColaborador != null)
                    {
                        // Reads the collaborator's company link; a missing link falls back to
                        // company 1, as the next line notes, with RVerde false.
                        var x = db.spoindusers.AsNoTracking().FirstOrDefault(e => e.inu_indid == (Guid)thisColaborador.IdColaborador);

                        thisColaborador.IdEmpresa = x?.inu_empid ?? 1; //caso não pertença a nenhuma empresa faturar à associação, todas as empresas têm de estar ligadas ao Associado
                        thisColaborador.RVerde = x != null ? x.inu_rverde : false;
                    }
                    else
                    {
                        thisColaborador.IdEmpresa = 1; //caso não pertença a nenhuma empresa faturar à associação, todas as empresas têm de estar ligadas ao Associado
                        thisColaborador.RVerde = false;
                    }
                    // One entry per distinct collaborator value, including the null one.
                    LstColEmpresas.Add(thisColaborador);
                }
            }

            // Joins the no-document rows to their collaborator's company, grouping by company and
            // keeping negative totals. Null collaborator ids are matched as Guid.Empty on both
            // sides, so rows without a collaborator join the entry built for null.
            dvGrp = oInsc.Join(LstColEmpresas, i => i.Data.ins_ptindid ?? Guid.Empty, e => e.IdColaborador ?? Guid.Empty, (i, e) => new { colaborador = i.Data.ins_ptindid, empID = e.IdEmpresa, value = i.BillValue }).GroupBy(c => c.empID).Select(c => new DividasGroup(c.First().empID, c.Sum(s => s.value))).Where(c => c.Total < 0).ToList();

            // Removes a no-document row when its collaborator's company has a negative total. The
            // removal is skipped if any no-document row is an Avulso tax with a Day unit and no
            // ins_tipo whose ins_indid equals that collaborator.
            lstDebts.RemoveAll(c => oInsc.Any(i => i.Data.ins_id == c.Data.ins_id && LstColEmpresas.Any(e => e.IdColaborador == i.Data.ins_ptindid && dvGrp.Any(g => g.EmpId == e.IdEmpresa) && !oInsc.Any(i2 => i2.Data.tax_tipo != null && i2.Data.tax_unidmed != null && i2.Data.tax_tipo.ToUpper() == Tax_Tipo.Avulso.ToString().ToUpper() && i2.Data.tax_unidmed.ToUpper() == Tax_UnidMed.Day.ToString().ToUpper() && i2.Data.ins_tipo == null && i2.Data.ins_indid == e.IdColaborador))));

            // Every row that remains is marked billed, overriding the BILL flags set above.
            lstDebts.ForEach(c => c.BILL = true);

            // lstDebts is never null here, so the fallback list is never returned.
            return lstDebts ?? new List<Spo_selectDividasIndividuo>();
        }

        /// <summary>
        /// Builds up to three quantity-discount tiers from the center-project fields. A tier is
        /// added only when its period count is set; a missing percent becomes 0, and the count is
        /// truncated to int. For example, tier 1 with 3 periods at 5 and tier 3 with 6 periods at
        /// 10, with tier 2 unset, gives two tiers. The method returns null, not an empty list, when
        /// no tier is set.
        /// </summary>
        private IList<QuantityDiscount> ParseQuantityDiscount(Spo_selectDividasIndividuo p)
        {
            IList<QuantityDiscount> discounts = new List<QuantityDiscount>();

            if (p.Data.cpr_descppnper1.HasValue)
                discounts.Add(new QuantityDiscount { NumberOfPeriods = (int)p.Data.cpr_descppnper1.GetValueOrDefault(), Percent = p.Data.cpr_descppnper1p.GetValueOrDefault() });

            if (p.Data.cpr_descppnper2.HasValue)
                discounts.Add(new QuantityDiscount { NumberOfPeriods = (int)p.Data.cpr_descppnper2.GetValueOrDefault(), Percent = p.Data.cpr_descppnper2p.GetValueOrDefault() });

            if (p.Data.cpr_descppnper3.HasValue)
                discounts.Add(new QuantityDiscount { NumberOfPeriods = (int)p.Data.cpr_descppnper3.GetValueOrDefault(), Percent = p.Data.cpr_descppnper3p.GetValueOrDefault() });

            if (discounts.Any())
                return discounts;

            return null;
        }

        /// <summary>
        /// Gets the online payment methods.
        /// </summary>
        /// <param name="mBProviders">The m bproviders.</param>
        /// <param name="mBWayProviders">The m bway providers.</param>
        private List<Contracts.PaymentMethod> GetOnlinePaymentMethods(Dictionary<string, IMBPaymentsReferenceRequest> mBProviders, Dictionary<string, IMBWayPaymentsReferenceRequest> mBWayProviders, IEnumerable<string> centers)
        {
            // The list may come back empty but is never null.
            var theList = new List<Contracts.PaymentMethod>();

            // Entries of the MB-reference dictionary whose key is one of the given centers are
            // offered with PaymentType Visa. Because the filter runs over dictionary keys,
            // duplicate center ids in the input do not create duplicate matches.
            var visaProvider = mBProviders?.Where(c => centers.Contains(c.Key)).ToList();
            // Exactly one matching center is required. If debts span two centers that both have
            // providers, the count is 2 and no method of this kind is offered; with no match, none
            // is offered either.
            if (visaProvider?.Count == 1)
            {
                var visaR = visaProvider.First();
                // A matching entry whose provider value is null is skipped.
                if (visaR.Value != null)
                    theList.Add(new Contracts.PaymentMethod
                    {
                        Id = visaR.Value.MBBaseRequest.MPO_ID,
                        Description = visaR.Value.MBBaseRequest.MPO_Descricao,
                        Provider = visaR.Value.GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                        PaymentType = (int)PaymentType.Visa,
                        PaymentTypeDescription = ESPORT.Enums.PaymentType.Visa.GetEnumDescription()
                    });

            }
            // The MBWay method follows the same exactly-one rule and also reports how many minutes
            // the payer has to accept.
            var mbWayProvider = mBWayProviders?.Where(c => centers.Contains(c.Key)).ToList();
            if (mbWayProvider?.Count == 1)
            {
                var mbWayR = mbWayProvider.First();
                if (mbWayR.Value != null)
                    theList.Add(new Contracts.PaymentMethod
                    {
                        Id = mbWayR.Value.MBWayBaseRequest.MPO_ID,
                        Description = mbWayR.Value.MBWayBaseRequest.MPO_Descricao,
                        Provider = mbWayR.Value.GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                        PaymentType = (int)PaymentType.MBWay,
                        PaymentTypeDescription = External.MBWay,
                        MBWayMinutesToAccept = mbWayR.Value.MBWayBaseRequest.ValidadeMinutos
                    });
            }
            // The list holds at most two entries: one from each dictionary.
            return theList;
        }

        /// <summary>
        /// Gets the SDD.
        /// </summary>
        /// <param name="indId">The ind identifier.</param>
        /// <param name="lstDebts">The LST debts.</param>
        /// <returns></returns>
        private SDDReference GetSDD(Guid indId, List<Spo_selectDividasIndividuo> lstDebts)
        {
            // Only the date part is used, for comparison against the batch processing date.
            var today = DateTime.Now.Date;

            SDDReference sddReference = null;

            // Takes the latest issued record (file type "ENV_COB") for the individual, chosen by
            // the highest sed_nemissao, from an active batch with at least one record. The detail
            // must have a line number and no account-situation code yet.
            var sddEmissoesDetalhes = db.spoSDDEmissoesDetalhes.AsNoTracking()
                .Where(e => e.sed_indid == indId
                    && e.spoSDDEmissoes.sdd_status == true
                    && e.spoSDDEmissoes.sdd_tipoficheiro == "ENV_COB"
                    && e.spoSDDEmissoes.sdd_nregistos > 0
                    && e.sed_nlinha != null
                    && e.sed_sitconta == null)
                .OrderByDescending(e => e.sed_nemissao)
                .FirstOrDefault();

            // Takes the latest return record (file type "REC_COB") for the individual, whatever
            // its outcome, so it can be compared with the issued record.
            var sddRecDetalhes = db.spoSDDEmissoesDetalhes.AsNoTracking()
                .Where(e => e.sed_indid == indId && e.spoSDDEmissoes.sdd_status == true && e.spoSDDEmissoes.sdd_tipoficheiro == "REC_COB")
                .OrderByDescending(e => e.sed_nemissao)
                .FirstOrDefault();

            // Without an issued record there is no reference, and null is returned.
            if (sddEmissoesDetalhes != null)
            {
                // The reference starts as pending. It stays pending when the issued batch's debt
                // date is earlier than the return's, because neither branch below matches that
                // case.
                sddReference = new SDDReference
                {
                    Debts = new List<UserDebts>(),
                    SDDState = DDState.SDD_Direct_Debit_pending
                };

                // Defaults to the issued batch's processing date; a successful return replaces it
                // with the return's processing date.
                sddReference.PaymentDate = sddEmissoesDetalhes.spoSDDEmissoes.sdd_dataproc;
                // One debt per justification line. Until takes the period end date, which must be
                // set, because .Value on a null throws.
                foreach (var item in sddEmissoesDetalhes.spoSDDEmissoesJustificacoes)
                {
                    sddReference.Debts.Add(new UserDebts
                    {
                        EnrollmentId = item.sej_insid.Value,
                        ShortDescription = item.spoinscricoes.spotaxas.tax_descricao,
                        BillValue = item.sej_valordivida ?? decimal.Zero,
                        Until = item.sej_dtterminoperiodo.Value
                    });
                }

                // The value is the sum of all justified debts and may be narrowed below when the
                // debit is cancelled.
                sddReference.Value = sddReference.Debts.Sum(e => e.BillValue);

                // With no return record, or an issued batch whose debt date is later than the
                // return's, the debit counts as sent while its processing date is today or later,
                // and as cancelled once that date has passed.
                if (sddRecDetalhes == null || sddEmissoesDetalhes.spoSDDEmissoes.sdd_datadividas > sddRecDetalhes.spoSDDEmissoes.sdd_datadividas)
                {
                    sddReference.SDDState = sddEmissoesDetalhes.spoSDDEmissoes.sdd_dataproc >= today ? DDState.SDD_Direct_Debit_sent : DDState.SDD_Direct_Debit_cancelled;
                }
                else if (sddEmissoesDetalhes.spoSDDEmissoes.sdd_datadividas == sddRecDetalhes.spoSDDEmissoes.sdd_datadividas)
                {
                    // When the debt dates are equal, a concluded return decides the outcome from
                    // its account-situation code; a return that is not concluded leaves the debit
                    // as sent.
                    if (sddRecDetalhes.sed_concluido.GetValueOrDefault())
                    {
                        if (SDD_SUCCESS.Contains(sddRecDetalhes.sed_sitconta))
                        {
                            sddReference.SDDState = DDState.SDD_Direct_Debit_processed;
                            sddReference.PaymentDate = sddRecDetalhes.sed_dataproc;
                        }
                        else
                        {
                            //cancel, but we may want to process some debts here
                            sddReference.SDDState = DDState.SDD_Direct_Debit_cancelled;
                        }
                    }
                    else
                    {
                        // Equal debt dates with a return that is not concluded yet.
                        sddReference.SDDState = DDState.SDD_Direct_Debit_sent;
                    }
                }

                // For a cancelled debit, a justified debt stays payable only if the current debt
                // list has a row for the same enrollment with exactly the same BillValue. For
                // example, 25 justified and 25 still owed is payable, while 25 justified and 30
                // owed is not.
                if (sddReference.SDDState == DDState.SDD_Direct_Debit_cancelled)
                {
                    if (lstDebts != null && lstDebts.Any())
                    {
                        foreach (var item in sddEmissoesDetalhes.spoSDDEmissoesJustificacoes)
                        {
                            var lstDebt = lstDebts.FirstOrDefault(e => e.Data.ins_id == item.sej_insid);

                            if (lstDebt != null && lstDebt.BillValue == item.sej_valordivida)
                            {
                                // FirstOrDefault matches by enrollment, so if two justifications
                                // share an enrollment only the first debt with that enrollment is
                                // flagged.
                                sddReference.Debts.FirstOrDefault(e => e.EnrollmentId == item.sej_insid).StillPayable = true;
                            }
                        }
                    }

                    // The value is recomputed from the still-payable debts. If none remain, the
                    // state becomes resolved, meaning nothing from that debit is still owed at the
                    // justified amount.
                    if (sddReference.Debts.Any(e => e.StillPayable))
                    {
                        sddReference.Value = sddReference.Debts.Where(e => e.StillPayable).Sum(e => e.BillValue);
                    }
                    else
                    {
                        sddReference.SDDState = DDState.SDD_Direct_Debit_resolved;
                    }
                }
            }

            return sddReference;
        }


        /// <summary>
        /// Gets the debts list.
        /// </summary>
        /// <param name="indID">The ind identifier.</param>
        /// <param name="debts">The debts.</param>
        /// <param name="debtsDate">The debts date.</param>
        /// <returns>A list of Spo_selectDividasIndividuo objects</returns>
        private List<Spo_selectDividasIndividuo> GetDebtsList2(Guid indID, List<DebtInputParameters> debts, DateTime debtsDate)
        {
            // Performs the same steps as GetDebtsList, in the same order and with the same
            // conditions; a change to one has no effect on the other.
            var lstDebts = new List<Spo_selectDividasIndividuo>();
            if (debts == null || debts.Count == 0)
            {
                // With no specific debts requested, all leaf debts up to debtsDate are fetched in
                // one call.
                lstDebts = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, indID, DateTime.Now,
                    debtsDate, null, null, null, true)
                    .Where(c => c.HierarchyLevel == 2)
                    .ToList();
            }
            else
            {
                foreach (var item in debts)
                {
                    var lstDebts1 = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, indID, DateTime.Now,
                        debtsDate, null, null, item.Id, true)
                        .Where(c => c.HierarchyLevel == 2)
                        .ToList();

                    if (item.FreeUseValue != null && item.FreeUseValue > decimal.Zero)
                    {
                        lstDebts1.ForEach(c =>
                        {
                            c.BillValue = item.FreeUseValue ?? decimal.Zero;
                            c.BILL = c.HierarchyLevel == 2;
                        });
                    }

                    lstDebts.AddRange(lstDebts1);
                }
            }

            List<ColaboradoresEmpresa> LstColEmpresas = null;

            // Document rows in companies whose total is negative are removed, exactly as in
            // GetDebtsList.
            var oFac = lstDebts.Where(c => c.Data.ins_doccodtd != null && c.HierarchyLevel == 2 && c.BILL == true).ToList();

            var dvGrp = oFac.GroupBy(c => c.Data.ins_docempid).Select(c => new DividasGroup(c.First().Data.ins_docempid, c.Sum(s => s.BillValue))).Where(c => c.Total < 0).ToList();

            lstDebts.RemoveAll(a => oFac.Any(f => f.Data.ins_id == a.Data.ins_id && dvGrp.Any(g => g.EmpId == f.Data.ins_docempid)));

            var oInsc = lstDebts.Where(c => c.Data.ins_doccodtd == null && c.HierarchyLevel == 2 && c.BILL == true).ToList();

            if (LstColEmpresas == null || LstColEmpresas.Count < 0)
            {

                var colaboradores = oInsc.Select(e => e.Data.ins_ptindid).Distinct();
                LstColEmpresas = new List<ColaboradoresEmpresa>();
                foreach (var coll in colaboradores)
                {
                    ColaboradoresEmpresa thisColaborador = new ColaboradoresEmpresa();

                    thisColaborador.IdColaborador = coll;
                    if (thisColaborador.IdColaborador != null)
                    {
                        var x = db.spoindusers.AsNoTracking().FirstOrDefault(e => e.inu_indid == (Guid)thisColaborador.IdColaborador);

                        thisColaborador.IdEmpresa = x?.inu_empid ?? 1; //caso não pertença a nenhuma empresa faturar à associação, todas as empresas têm de estar ligadas ao Associado
                        thisColaborador.RVerde = x != null ? x.inu_rverde : false;
                    }
                    else
                    {
                        thisColaborador.IdEmpresa = 1; //caso não pertença a nenhuma empresa faturar à associação, todas as empresas têm de estar ligadas ao Associado
                        thisColaborador.RVerde = false;
                    }
                    LstColEmpresas.Add(thisColaborador);
                }
            }

            // Collaborator rows are grouped by company, and negative-total companies are removed
            // unless an Avulso tax with a Day unit and no ins_tipo applies to that collaborator.
            dvGrp = oInsc.Join(LstColEmpresas, i => i.Data.ins_ptindid ?? Guid.Empty, e => e.IdColaborador ?? Guid.Empty, (i, e) => new { colaborador = i.Data.ins_ptindid, empID = e.IdEmpresa, value = i.BillValue }).GroupBy(c => c.empID).Select(c => new DividasGroup(c.First().empID, c.Sum(s => s.value))).Where(c => c.Total < 0).ToList();

            lstDebts.RemoveAll(c => oInsc.Any(i => i.Data.ins_id == c.Data.ins_id && LstColEmpresas.Any(e => e.IdColaborador == i.Data.ins_ptindid && dvGrp.Any(g => g.EmpId == e.IdEmpresa) && !oInsc.Any(i2 => i2.Data.tax_tipo != null && i2.Data.tax_unidmed != null && i2.Data.tax_tipo.ToUpper() == Tax_Tipo.Avulso.ToString().ToUpper() && i2.Data.tax_unidmed.ToUpper() == Tax_UnidMed.Day.ToString().ToUpper() && i2.Data.ins_tipo == null && i2.Data.ins_indid == e.IdColaborador))));

            // Every row that remains is marked billed.
            lstDebts.ForEach(c => c.BILL = true);

            return lstDebts ?? new List<Spo_selectDividasIndividuo>();
        }

        /// <summary>
        /// Gets the centers cached.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<spocentros> GetCentersCached()
        {
            // The static cache is returned once it holds any element. An empty result is not
            // cached, so an empty center table is queried again on every call.
            if (Spocentros?.Any() == true)
            {
                return Spocentros;
            }

            // Centers with a null or true status are cached. They are never refreshed afterwards
            // unless Spocentros is reassigned, so later status changes are not seen.
            Spocentros = db.spocentros.AsNoTracking().Where(c => c.cen_status == null || c.cen_status == true).ToArray();

            return Spocentros;
        }

        /// <summary>
        /// Builds invoice entries from the individual's financial extract within the date range.
        /// Header rows become invoices and matching detail rows become their lines. The balance
        /// comes back through saldo, and includeFiles controls whether a merged PDF is fetched for
        /// each invoice.
        /// </summary>
        private IEnumerable<Invoices> GetExtracts(Guid? indId, DateTime? startDate, DateTime? endDate, DocumentInputParameters documentInputParameters, out decimal? saldo,Boolean includeFiles = true)
        {
            var theList = new List<Invoices>();

            // All lines are loaded once; headers and details are then separated in memory.
            var extractLines = db.spo_selectIndividuoExtractoFinanceiro(indId, null, startDate, endDate, null, null, null, null).ToList();

            // Header rows have a company id and no detail id; detail rows carry CDE_ID.
            var extract = extractLines.Where(c => c.CMA_EMPID.HasValue && !c.CDE_ID.HasValue).ToList();

            // The balance is read from the first header row and is null when the range has no
            // invoices.
            saldo = extract?.FirstOrDefault()?.SALDO;

            foreach (var item in extract)
            {
                // The invoice number joins company, centre, code and number with "-"; for example
                // 1, "A", "FT" and 15 give "1-A-FT-15". This string also serves as the document id
                // for the PDF lookup.
                string number = string.Join("-", item.CMA_EMPID, item.CMA_CENTRO, item.CMA_CODTD, item.CMA_NUMERO);
                Contracts.Document d = null;
                // When files are skipped, Document stays null.
                if (includeFiles)
                {
                    var documents = new ESPORT.BLLv3.Documents.Documents();
                    var documentsF = documents.GetDocuments(number, documentInputParameters).Select(p => p.PDF).ToList();
                    d = new Contracts.Document { PDF = PDFItextSharp.MergePDF(documentsF) };
                }

                // CMA_DATAEMI and CMA_TOTAL must be set, because .Value on a null throws. A
                // missing payment method becomes -1. A detail line's value is quantity times unit
                // price rounded to two places away from zero, plus the fine, discount and quantity
                // discount (each 0 when missing). For example, 3 × 2.335 = 7.005 rounds to 7.01,
                // and a discount of -1 gives 6.01.
                theList.Add(new Invoices
                {
                    Number = number,
                    CMA_EMPID = item.CMA_EMPID,
                    CMA_CENTRO = item.CMA_CENTRO,
                    CMA_CODTD = item.CMA_CODTD,
                    CMA_NUMERO = item.CMA_NUMERO,
                    Date = item.CMA_DATAEMI.Value,
                    Value = item.CMA_TOTAL.Value,
                    PaymentType = item.MP_ID ?? -1,
                    PaymentTypeDescription = item.MP_DESCRICAO,
                    PaymentTypeIcon = item.MP_ICONE,

                    Document = d,

                    Details = extractLines.Where(c => c.CMA_EMPID == item.CMA_EMPID && c.CMA_CENTRO == item.CMA_CENTRO && c.CMA_CODTD == item.CMA_CODTD && c.CMA_NUMERO == item.CMA_NUMERO && c.CDE_ID.HasValue).Select(c => new InvoiceDetails
                    {
                        Description = c.CDE_DESCRICAO,
                        Value = Math.Round(c.CDE_QUANT.Value * c.CDE_PUNIT.Value, 2, MidpointRounding.AwayFromZero) + (c.CDE_VALORMULTA ?? decimal.Zero) + (c.CDE_VALORDESCONTO ?? decimal.Zero) + (c.CDE_VALORDESCQUANT ?? decimal.Zero)
                    }).ToList()
                });
            }

            // Invoices are returned in the order the extract returns them.
            return theList;
        }
        /// <summary>
        /// Returns the individual's active free-use movements from the last two years, newest
        /// first. IsCharge is true only for positive values. The duration falls back to the
        /// schedule detail's minutes when the movement's own duration is null or 0 and a schedule
        /// detail exists. When the movement has no duration and no schedule detail, its own value
        /// (null or 0) is used; without a linked movement the duration is null.
        /// </summary>
        public IEnumerable<FreeUseMovement> GetFreeUseMovements(Guid indId)
        {
            var today = DateTime.Now.Date;

            // The window runs two calendar years back from today's date, start of day included.
            var minDate = today.AddYears(-2);

            // Only rows with status true count; the ordering is applied in the query.
            var movements = db.spoutilizacaolivre.AsNoTracking().Where(e => e.ul_indid == indId && e.ul_status==true && 
                e.ul_data >= minDate
                ).OrderByDescending(b =>b.ul_data);

           // The document id is formatted as company.centre-code-number. The projection is
           // materialised with ToArray, so the query runs before returning.
           return movements.Select(e =>
                new FreeUseMovement
                {                   
                    Id = e.ul_id,
                        IndId = e.ul_indid,
                        Description = e.ul_descricao,
                        DocumentId = e.spodocumentos_detalhe != null ? e.spodocumentos_detalhe.cde_empid + "." + e.spodocumentos_detalhe.cde_centro + "-" + e.spodocumentos_detalhe.cde_codtd + "-" + e.spodocumentos_detalhe.cde_numero : null,
                        Date = e.ul_data,
                        IsCharge = e.ul_valor > 0,
                        Type = e.ul_tipo,
                        Value = e.ul_valor,
                        MovementId = e.ul_movid,
                        MovementEnter = e.spomovime != null ? e.spomovime.mov_data : null,
                        DurationMinutes = e.spomovime != null ? ((e.spomovime.mov_duracao == null || e.spomovime.mov_duracao == 0) && e.spomovime.spohorarios_detalhe != null ? e.spomovime.spohorarios_detalhe.hod_duracao_min : e.spomovime.mov_duracao) : null
                }
            ).ToArray();
        }
    }
}
