/*
 * Creates the extra enrolment rows (spoinscricoes) that go with a main enrolment. These are one
 * row per detail of an active promotion on the subscribed tax, zero-priced rows for each tax
 * inside a bundle, a second row for an institutional agreement tax, and a follow-on enrolment that
 * gives back the months between two dates. The first three helpers take the shared ESDataModel
 * context, the tax being subscribed and the caller's EnrollementData. They copy payment fields
 * (NIB, SDD reference, payment method, responsible parties) straight from that data. The promotion
 * and agreement helpers call SaveChanges themselves, while the bundle helper only adds rows to the
 * context and rewrites quantities on the main inscription passed by reference. The last helper
 * builds a new EnrollementData and hands it to SetEnrollement instead of writing rows itself.
 */
namespace ESPORT.BLLv3.Enrollments
{
    using ESPORT.Attributes;
    using ESPORT.COM;
    using ESPORT.DataModel;
    using ESPORT.Enums;
    using ESPORT.Interfaces;
    using Microsoft.AspNet.Identity;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Shared.Utils.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;


    public partial class Enrollments : BaseManager
    {
        /// <summary>
        /// Adds one inscription per detail row of the tax's promotion, but only for an enrolment
        /// with no INS_TIPO, whose tax has a promotion, whose INS_INICIO falls inside the promotion
        /// window and that is not flagged as a transfer; every other case returns true without
        /// writing anything. Each row takes price, quantity and the six discount slots from the
        /// promotion detail, and its tax_cprid and VAT fields from the detail's own tax. The method
        /// may overwrite data.INS_TERMINO and data.INS_DATAULTDEB before building the rows.
        /// </summary>
        private static bool SetEnrollementPromotions(ESDataModel db, spotaxas tax, EnrollementData data, string INS_NIB, string INS_REFSDD)
        {
            try
            {
                // A non-null INS_TIPO, such as the B, C or S types, means this is not a regular
                // enrolment, so no promotion rows are made.
                if (data.INS_TIPO != null)
                {
                    return true;
                }
                if (tax.tax_promid == null)
                {
                    return true;
                }
                // The window test includes both ends; a null INS_INICIO or a null bound makes the
                // lifted comparison false, so such data falls to the else branch and returns true.
                if (tax.tax_prominicio <= data.INS_INICIO && tax.tax_promtermino >= data.INS_INICIO)
                {
                    if (data.INS_TRANSFERENCIA == true)
                    {
                        // caso seja feita uma TRANSFERÊNCIA de IndividualTwo para IndividualTwo e contenha PROMOÇÕES nas taxas de subscrição, as taxas das promoções não 
                        // devem ser inscritas, apenas na TRANSFERÊNCIA FINAL (um TransferObject contém um array de vários TranferStateObject)...
                        // ...a TRANSFERÊNCIA de forma directa não é possível no PORTAL, mas é possível no BO ou no FRONT-OFFICE...
                        return true;
                    }
                }
                else
                {
                    return true;
                }

                // as taxas em causa fazem parte de uma promoção e por delegação neste momento, são inseridas...;
                // (quando surgir a necessidade de as taxas surgirem em ecrãs de pré-facturação / fecho-de-caixa, e não automaticamente, apenas é preciso criar...;
                // um novo tipo de INS_TIPO e alterar esta parte da lógica);

                if (tax.tax_tipo.ToUpper().Equals("PONTUAL"))
                {
                    // para livrar de possíveis dados menos correctos no Portal...;
                    data.INS_TERMINO = data.INS_INICIO;
                }

                // A missing last-debit date becomes the day before INS_INICIO; for example, a
                // start on 1 March gives the last day of February. INS_INICIO is non-null here
                // because a null start already failed the window test.
                if (data.INS_DATAULTDEB == null)
                {
                    data.INS_DATAULTDEB = data.INS_INICIO.Value.AddDays(-1);
                }

                // Only details of this promotion whose master has prm_status true are used.
                // AsNoTracking keeps them out of the change tracker, so each SaveChanges in the
                // loop writes only the new inscriptions.
                foreach (var item in db.spopromocoes_detalhe.AsNoTracking().Where(p => p.prd_prmid == tax.tax_promid && p.spopromocoes_master.prm_status == true))
                {
                    Guid ins_id = Guid.NewGuid();
                    // prd_taxid must name an existing tax: Find returns null for an unknown key,
                    // and the property reads below would then throw.
                    var tax2 = db.spotaxas.Find(item.prd_taxid);

                    // A free detail (price null or 0, or a 100% discount) is stored with ins_pago
                    // 1 and its last debit at INS_TERMINO; any other detail gets ins_pago 0 and
                    // the shared INS_DATAULTDEB. For a third-party tax, ins_ptindid prefers
                    // data.INS_PTINDID and falls back to the tax owner. Payment start stays null
                    // for DD and FACTEMP and is INS_INICIO for every other payment type.
                    db.spoinscricoes.Add(new spoinscricoes()
                    {
                        ins_id = ins_id,
                        ins_indid = data.IND_ID,
                        ins_entid = data.ENT_ID,
                        ins_status = true,
                        ins_cprid = tax2.tax_cprid,
                        ins_txpid = tax2.tax_id,
                        ins_prmid = item.prd_prmid,
                        ins_inicio = data.INS_INICIO,
                        ins_termino = data.INS_TERMINO,
                        ins_preco = item.prd_preco,
                        ins_quant = item.prd_quant,
                        ins_descod = item.prd_descod,
                        ins_desperc = item.prd_percdesc,
                        ins_desfamcod = data.INS_DESFAMCOD,            // desconto exterior aos detalhes da promoção
                        ins_desfamperc = data.INS_DESFAMPERC,
                        ins_desprocod1 = item.prd_desid1,
                        ins_desproperc1 = item.prd_percdesc1,
                        ins_despronper1 = item.prd_nperiodos1,
                        ins_despropon1 = item.prd_pontos1,
                        ins_desprocod2 = item.prd_desid2,
                        ins_desproperc2 = item.prd_percdesc2,
                        ins_despronper2 = item.prd_nperiodos2,
                        ins_despropon2 = item.prd_pontos2,
                        ins_desprocod3 = item.prd_desid3,
                        ins_desproperc3 = item.prd_percdesc3,
                        ins_despronper3 = (short?)item.prd_nperiodos3,
                        ins_despropon3 = item.prd_pontos3,
                        ins_desprocod4 = item.prd_desid4,
                        ins_desproperc4 = item.prd_percdesc4,
                        ins_despronper4 = item.prd_nperiodos4,
                        ins_despropon4 = item.prd_pontos4,
                        ins_desprocod5 = item.prd_desid5,
                        ins_desproperc5 = item.prd_percdesc5,
                        ins_despronper5 = item.prd_nperiodos5,
                        ins_despropon5 = item.prd_pontos5,
                        ins_desprocod6 = item.prd_desid6,
                        ins_desproperc6 = item.prd_percdesc6,
                        ins_despronper6 = item.prd_nperiodos6,
                        ins_despropon6 = item.prd_pontos6,
                        ins_ivacod = tax2.tax_ivacod,
                        ins_ivaperc = tax2.tax_perciva,
                        ins_japago = 0,
                        ins_qtacumulada = 0,
                        ins_qtconsumida = 0,
                        ins_dataultdeb = ((item.prd_preco ?? 0) == 0 || (item.prd_percdesc ?? 0) == 100) ? data.INS_TERMINO : data.INS_DATAULTDEB,
                        ins_ptindid = ((tax2.tax_terceiro != true) ? tax2.tax_indid : (data.INS_PTINDID ?? tax2.tax_indid)),
                        ins_respindid = data.INS_RESPINDID,
                        ins_respentid = data.INS_RESPENTID,
                        ins_percentagem = 0,
                        ins_nperiodos = data.INS_NPERIODOS,
                        ins_npagam = data.INS_NPAGAM,
                        ins_pago = (((item.prd_preco ?? 0) == 0 || (item.prd_percdesc ?? 0) == 100) ? (short?)1 : (short?)0),
                        ins_jarenovou = 0,
                        ins_jacancelou = false,
                        ins_mpid = data.INS_MPID,
                        ins_mpinicio = ((data.INS_MPID == (int)ESPORT.Enums.PaymentType.DD || data.INS_MPID == (int)ESPORT.Enums.PaymentType.FACTEMP) ? null : data.INS_INICIO),
                        ins_nib = INS_NIB,
                        ins_refsdd = INS_REFSDD,
                        ins_sddemissao = data.INS_SDDEMISSAO,
                        ins_sddvmax = 0,
                        ins_obs = data.INS_OBS,
                        ins_cacifo = data.INS_CACIFO,
                        ins_cobrador = data.INS_COBRADOR,
                        ins_datatransferencia = data.INS_DATATRANSFERENCIA,
                        ins_opinsert = data.IDUSER.Value,
                        ins_dtinsert = DateTime.Now,
                        ins_opmodified = data.IDUSER.Value,
                        ins_dtmodified = DateTime.Now,
                    });
                    // Saving inside the loop commits each detail's row on its own; rows already
                    // saved stay in place if a later detail throws and no outer transaction is
                    // open.
                    db.SaveChanges();
                }

                // Also reached when the promotion has no active details, so true does not mean any
                // row was written.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// When the tax is a bundle (tax_pacote true), adds one zero-priced inscription per
        /// included tax in pac_ordem order. It then sets the main inscription's quantity to the
        /// largest of data.INS_QUANT and the included quantities. The rows are only added to the
        /// context; they reach the database at a later SaveChanges on the same context.
        /// </summary>
        private static bool SetEnrollementPackages(ESDataModel db, spotaxas tax, EnrollementData data, string INS_NIB, string INS_REFSDD, ref spoinscricoes inscription)
        {
            try
            {
                // A running maximum seeded with the main quantity. With INS_QUANT 4 and bundle
                // quantities 2, 10 and 6 the result is 10. With INS_QUANT null, the lifted >
                // comparison is always false, so the result stays null.
                decimal? INS_QUANT_Total_incluidas = data.INS_QUANT;
                if (tax.tax_pacote == true)
                {
                    // Packages are matched on data.TAX_ID rather than tax.tax_id, so both are
                    // expected to name the same tax.
                    foreach (var pack in db.spotaxpacotes.AsNoTracking().Where(p => p.pac_taxid == data.TAX_ID).OrderBy(p => p.pac_ordem))
                    {
                        Guid ins_id = Guid.NewGuid();

                        // Included rows cost nothing (ins_preco 0) yet start with ins_pago 0.
                        // ins_qtacumulada starts at 0 for a tax that accumulates sessions and at
                        // the full pac_quantidade otherwise, the same rule applied to the main
                        // inscription afterwards.
                        db.spoinscricoes.Add(new spoinscricoes()
                        {
                            ins_id = ins_id,
                            ins_indid = data.IND_ID,
                            ins_entid = data.ENT_ID,
                            ins_status = true,
                            ins_cprid = pack.spotaxas1.tax_cprid,
                            ins_txpid = pack.pac_taxid_incluido,
                            ins_inicio = data.INS_INICIO,
                            ins_termino = data.INS_TERMINO,
                            ins_preco = 0,
                            ins_quant = pack.pac_quantidade,
                            ins_ivacod = pack.spotaxas1.tax_ivacod,
                            ins_ivaperc = pack.spotaxas1.tax_perciva,
                            ins_japago = 0,
                            ins_qtacumulada = (pack.spotaxas1.tax_acumulasessoes == true) ? 0 : pack.pac_quantidade,
                            ins_qtconsumida = 0,
                            ins_dataultdeb = data.INS_DATAULTDEB,
                            ins_ptindid = pack.spotaxas1.tax_indid,
                            ins_respindid = data.INS_RESPINDID,
                            ins_respentid = data.INS_RESPENTID,
                            ins_percentagem = 0,
                            ins_nperiodos = data.INS_NPERIODOS,
                            ins_npagam = data.INS_NPAGAM,
                            ins_pago = 0,
                            ins_jarenovou = 0,
                            ins_jacancelou = false,
                            ins_mpid = data.INS_MPID,
                            ins_mpinicio = (data.INS_MPID == (int)ESPORT.Enums.PaymentType.DD || data.INS_MPID == (int)ESPORT.Enums.PaymentType.FACTEMP) ? null : data.INS_INICIO,
                            ins_nib = INS_NIB,
                            ins_refsdd = INS_REFSDD,
                            ins_sddemissao = data.INS_SDDEMISSAO,
                            ins_sddvmax = 0,
                            ins_obs = data.INS_OBS,
                            ins_cacifo = data.INS_CACIFO,
                            ins_cobrador = data.INS_COBRADOR,
                            ins_opinsert = data.IDUSER.Value,
                            ins_dtinsert = DateTime.Now,
                            ins_opmodified = data.IDUSER.Value,
                            ins_dtmodified = DateTime.Now,
                        });

                        // maior das quantidades do BUNDLE
                        if (pack.pac_quantidade.GetValueOrDefault() > INS_QUANT_Total_incluidas)
                        {
                            INS_QUANT_Total_incluidas = pack.pac_quantidade;
                        }
                    }

                    // Written through the ref parameter onto the caller's main inscription, and
                    // only in the bundle case; for a non-bundle tax the inscription keeps its
                    // quantities.
                    inscription.ins_quant = INS_QUANT_Total_incluidas;
                    inscription.ins_qtacumulada = (tax.tax_acumulasessoes == true) ? 0 : INS_QUANT_Total_incluidas;
                }

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Values of ins_tipo: a regular enrolment, paid ahead, has none; B, C and S mark
        /// abatements, increments and suspensions.
        /// </summary>
        private static class TipoInscricao
        {
            /// <summary>
            /// Because this value is null, comparing INS_TIPO with Antecipado is a null test: only
            /// enrolments with no type pass it.
            /// </summary>
            public const string Antecipado = null;
        }

        /// <summary>
        /// Adds and saves a second inscription for an institutional agreement, priced from the
        /// individual tax named by tax_taxindividual. It runs only for an untyped enrolment on a
        /// tax whose tax_protemp is "E" and that names an individual tax; otherwise it returns true
        /// without writing. FicaPago, when given, overrides data.INS_PAGO.
        /// </summary>
        private static bool SetEnrollementInstitutionalAgreement(ESDataModel db, spotaxas tax, EnrollementData data, string INS_NIB, string INS_REFSDD, Guid? INS_IDACORDO, byte? FicaPago)
        {
            try
            {
                if (data.INS_TIPO != TipoInscricao.Antecipado || !tax.tax_protemp.Equals("E"))
                {
                    // não é taxa de acordo institucional => return OK...;
                    return true;
                }

                if (tax.tax_taxindividual == null)
                {
                    // deverá ser descontinuado o envio da taxa individual; em alternativa será efectuada uma pesquisa automática...;
                    return true;
                }

                // tax_taxindividual must name an existing tax, since Find returns null for an
                // unknown key and the cc_tax reads below would throw.
                var cc_tax = db.spotaxas.Find(tax.tax_taxindividual);

                // The id comes from data.INS_ID, which must have a value or .Value throws. Price,
                // quantity, VAT and owner come from the individual tax, while ins_txpid keeps
                // data.TAX_ID and the discounts, INS_PERCEMP and agreement id come from the
                // caller. Unlike the promotion and bundle rows, payment start is INS_INICIO for DD
                // and FACTEMP and null for the others.
                var INSEnrollementInstitutionalAgreement = new spoinscricoes()
                {
                    ins_id = data.INS_ID.Value,
                    ins_indid = data.Individual?.ind_id,
                    ins_entid = data.Entity?.ent_id,
                    ins_status = true,
                    ins_cprid = cc_tax.tax_cprid,
                    ins_txpid = data.TAX_ID,
                    ins_inicio = data.INS_INICIO,
                    ins_termino = data.INS_TERMINO,
                    ins_preco = cc_tax.tax_preco,
                    ins_quant = cc_tax.tax_quant,
                    ins_descod = data.INS_DESCOD,
                    ins_desperc = data.INS_DESPERC,
                    ins_desfamcod = data.INS_DESFAMCOD,
                    ins_desfamperc = data.INS_DESFAMPERC,
                    ins_desprocod1 = data.INS_DESPROCOD1,
                    ins_desproperc1 = data.INS_DESPROPERC1,
                    ins_despronper1 = data.INS_DESPRONPER1,
                    ins_despropon1 = data.INS_DESPROPON1,
                    ins_desprocod2 = data.INS_DESPROCOD2,
                    ins_desproperc2 = data.INS_DESPROPERC2,
                    ins_despronper2 = data.INS_DESPRONPER2,
                    ins_despropon2 = data.INS_DESPROPON2,
                    ins_desprocod3 = data.INS_DESPROCOD3,
                    ins_desproperc3 = data.INS_DESPROPERC3,
                    ins_despronper3 = data.INS_DESPRONPER3,
                    ins_despropon3 = data.INS_DESPROPON3,
                    ins_desprocod4 = data.INS_DESPROCOD4,
                    ins_desproperc4 = data.INS_DESPROPERC4,
                    ins_despronper4 = data.INS_DESPRONPER4,
                    ins_despropon4 = data.INS_DESPROPON4,
                    ins_desprocod5 = data.INS_DESPROCOD5,
                    ins_desproperc5 = data.INS_DESPROPERC5,
                    ins_despronper5 = data.INS_DESPRONPER5,
                    ins_despropon5 = data.INS_DESPROPON5,
                    ins_desprocod6 = data.INS_DESPROCOD6,
                    ins_desproperc6 = data.INS_DESPROPERC6,
                    ins_despronper6 = data.INS_DESPRONPER6,
                    ins_despropon6 = data.INS_DESPROPON6,
                    ins_ivacod = cc_tax.tax_ivacod,
                    ins_ivaperc = cc_tax.tax_perciva,
                    ins_japago = 0,
                    ins_qtacumulada = 0,
                    ins_qtconsumida = 0,
                    ins_dataultdeb = data.INS_DATAULTDEB,
                    ins_ptindid = cc_tax.tax_indid,
                    ins_respindid = data.INS_RESPINDID,
                    ins_percentagem = data.INS_PERCEMP,
                    ins_idacordo = INS_IDACORDO,
                    ins_nperiodos = data.INS_NPERIODOS,
                    ins_npagam = data.INS_NPAGAM,
                    ins_pago = (FicaPago == null) ? data.INS_PAGO : (short)FicaPago,
                    ins_jarenovou = 0,
                    ins_jacancelou = false,
                    ins_mpid = data.INS_MPID,
                    ins_mpinicio = ((data.INS_MPID == (int)ESPORT.Enums.PaymentType.DD || data.INS_MPID == (int)ESPORT.Enums.PaymentType.FACTEMP) ? data.INS_INICIO : null),
                    ins_nib = INS_NIB,
                    ins_refsdd = INS_REFSDD,
                    ins_sddemissao = data.INS_SDDEMISSAO,
                    ins_sddvmax = 0,
                    ins_obs = data.INS_OBS,
                    ins_cacifo = data.INS_CACIFO,
                    ins_cobrador = data.INS_COBRADOR,
                    ins_datatransferencia = data.INS_DATATRANSFERENCIA,
                    ins_insid = data.INS_INSID,
                    ins_opinsert = data.IDUSER.Value,
                    ins_dtinsert = DateTime.Now,
                    ins_opmodified = data.IDUSER.Value,
                    ins_dtmodified = DateTime.Now,
                };

                db.spoinscricoes.Add(INSEnrollementInstitutionalAgreement);
                db.SaveChanges();

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates a follow-on enrolment for the same tax that starts on the first day of the month
        /// after the inscription ends, or after the row that renewed it. It lasts as many months as
        /// the span from startDate to endDate. Returns false and creates nothing when that row has
        /// no real end date or a needed renewal row is missing; otherwise returns true after
        /// handing the new data to SetEnrollement.
        /// </summary>
        private static bool SetSuspensionOffer(ESDataModel db, EnrollementData data, spoinscricoes inscription, DateTime startDate, DateTime endDate)
        {
            Guid cur_ins_id = inscription.ins_id;
            var cur_ins_termino = inscription.ins_termino;

            // A null end date counts as MAX_DATE, so open-ended inscriptions, and those ending at
            // or after MAX_DATE, get no offer.
            if ((cur_ins_termino ?? Constants.MAX_DATE) >= Constants.MAX_DATE)
            {
                // inscrição sem data de término...
                return false;
            }

            // Matches ins_jarenovou values 1 and 2 only: the digit strings of 0, 3 or 12 are not
            // substrings of "1,2", and null counts as 0.
            if ("1,2".Contains(inscription.ins_jarenovou.GetValueOrDefault().ToString()))
            {
                // Looks for the row whose ins_renovoude points at the current inscription, leaving
                // out a row that points at itself. A null ins_renovoude compares as Guid.Empty and
                // never matches a real id. When several rows match, FirstOrDefault takes one with
                // no ordering.
                var inscription_prev = db.spoinscricoes.FirstOrDefault(p => (p.ins_renovoude ?? Guid.Empty) == cur_ins_id && (p.ins_renovoude ?? Guid.Empty) != p.ins_id);

                if (inscription_prev is null)
                {
                    return false;
                }

                if ((inscription_prev.ins_termino ?? Constants.MAX_DATE) >= Constants.MAX_DATE)
                {
                    return false;
                }

                // From here the extension follows that row: its id becomes INS_RENOVOUDE and its
                // end date sets the new start.
                cur_ins_id = inscription_prev.ins_id;
                cur_ins_termino = inscription_prev.ins_termino;
            }

            // One more than DifInMonths between the two dates; a DifInMonths result of 2 gives a
            // three-month extension.
            int TotalMonths = (DateUtilities.DifInMonths(startDate, endDate) + 1);

            DateTime _new_start1;

            // First day of the month after the end date: an end on 15 June or on 30 June both give
            // 1 July. AddMonths clamps the day, so an end on 31 January still gives a February
            // start.
            _new_start1 = new DateTime(cur_ins_termino.Value.AddMonths(1).Year, cur_ins_termino.Value.AddMonths(1).Month, 1);

            // Last day before start plus TotalMonths: from 1 July with 3 months, 1 October minus
            // one day gives 30 September.
            var _new_end1 = _new_start1.AddMonths(TotalMonths).AddDays(-1);

            // Prices, discounts, VAT, payment and responsible fields come from the inscription
            // passed in, even when cur_ins_id now names the renewal row. INS_DATAULTDEB is set to
            // the new end, with INS_NPAGAM 1 and INS_PAGO 1. INS_PROTEMP is read through
            // inscription.spotaxas.
            var data_CreateEnrollement_Extra_2 = new EnrollementData()
            {
                IDUSER = data.IDUSER,

                // por convenção, passar sempre o titular da inscrição...
                IND_ID = data.IND_ID,

                CPR_ID = inscription.ins_cprid,
                TAX_ID = inscription.ins_txpid,
                INS_PROTEMP = inscription.spotaxas.tax_protemp,
                INS_INICIO = _new_start1,
                INS_TERMINO = _new_end1,
                INS_PRECO = inscription.ins_preco,
                INS_QUANT = inscription.ins_quant,
                INS_RESPINDID = inscription.ins_respindid,
                INS_DESCOD = inscription.ins_descod,
                INS_DESPERC = inscription.ins_desperc,
                INS_DESFAMCOD = inscription.ins_desfamcod,
                INS_DESFAMPERC = inscription.ins_desfamperc,
                INS_IVACOD = inscription.ins_ivacod,
                INS_IVAPERC = inscription.ins_ivaperc,
                INS_MPID = inscription.ins_mpid,
                INS_SDDEMISSAO = inscription.ins_sddemissao,
                INS_RESPENTID = inscription.ins_respentid,
                INS_DATAULTDEB = _new_end1,
                INS_PTINDID = inscription.ins_ptindid,
                INS_NPERIODOS = DateUtilities.DifInMonths(_new_start1, _new_end1) + 1,
                INS_NPAGAM = 1,
                INS_PAGO = 1,
                INS_RENOVOUDE = cur_ins_id,
                INS_CACIFO = inscription.ins_cacifo,
                INS_COBRADOR = inscription.ins_cobrador
            };

            // Any result of SetEnrollement is discarded, so this method returns true once the data
            // is built.
            SetEnrollement(db, data_CreateEnrollement_Extra_2);

            return true;
        }
    }
}
