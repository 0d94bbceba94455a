/*
 * Validates and stores enrollment rows (spoinscricoes) for an individual or an entity, including
 * deductions (B), additions (C) and suspensions (S). SetAdditionDeduction gathers every validation
 * error into one message and stops if there is any; otherwise it hands the same EnrollementData to
 * SetEnrollement. SetEnrollement validates again, loads the rate and center/project, and fills in
 * derived values on the data object, such as dates, member number, paid flag, promotion discounts
 * and payment account. It then inserts the row and runs the follow-up helpers for tickets,
 * vouchers, packages, agreements, family discounts, suspensions and debts. The data object is
 * changed step by step and read by those helpers, so the order of steps matters.
 */
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using static ESPORT.BLLv3.Vouchers.Vouchers;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager

    {

        #region Class EnrollementData

        public partial class EnrollementData
        {
            /// <summary>
            /// Operator id. SetEnrollement reads it with .Value for the insert and modify audit
            /// columns, so it must be non-null there.
            /// </summary>
            public Guid? IDUSER { get; set; }
            /// <summary>
            /// SetAdditionDeduction requires exactly one of IND_ID and ENT_ID to be set.
            /// </summary>
            public Guid? IND_ID { get; set; }
            public Guid? ENT_ID { get; set; }
            /// <summary>
            /// Center/project id, loaded with Find. It is required only when INS_DOCCENTRO is
            /// blank.
            /// </summary>
            public Guid? CPR_ID { get; set; }
            public String PRO_NOME { get; set; }
            /// <summary>
            /// Rate id, loaded with Find. It is required only when INS_DOCCENTRO is blank.
            /// </summary>
            public Guid? TAX_ID { get; set; }
            public Int32? TAX_PONTOSINS { get; set; }
            public Guid? PRM_ID { get; set; }
            /// <summary>
            /// Null means a regular enrollment. "B", "C" and "S" mark deduction, addition and
            /// suspension rows, and several branches of SetEnrollement run only when it is null.
            /// </summary>
            public String INS_TIPO { get; set; }
            /// <summary>
            /// Start date. It is required, and it is also the base for the default last-debit date
            /// and for promotion matching.
            /// </summary>
            public DateTime? INS_INICIO { get; set; }
            /// <summary>
            /// End date. Pontual rates overwrite it with the start date, and membership quotas can
            /// replace it with a computed end of month.
            /// </summary>
            public DateTime? INS_TERMINO { get; set; }
            /// <summary>
            /// Sign rules depend on INS_TIPO: deductions and suspensions need a price of zero or
            /// less, and additions need zero or more.
            /// </summary>
            public Decimal? INS_PRECO { get; set; }
            /// <summary>
            /// Must be positive for B, C and S rows. For printable rates it is also the number of
            /// ticket identifiers created.
            /// </summary>
            public Decimal? INS_QUANT { get; set; }
            /// <summary>
            /// Required whenever INS_DESFAMCOD is set.
            /// </summary>
            public Guid? INS_RESPINDID { get; set; }
            /// <summary>
            /// When null, INS_DESPERC is forced to 0 before saving.
            /// </summary>
            public Int32? INS_DESCOD { get; set; }
            /// <summary>
            /// A value of 100 (a full discount) stops the regular enrollment from being marked paid
            /// up to its end date.
            /// </summary>
            public Decimal? INS_DESPERC { get; set; }
            public Int32? INS_DESFAMCOD { get; set; }

        }

        #endregion

        #region Set Additions, Deductions and Suspensions to an inscription/master


        /// <summary>
        /// Entry point for additions, deductions and suspensions. Every check appends a line to
        /// ErrorMessage instead of returning, so one call reports all problems at once, and nothing
        /// is written to the database unless no checks fail.
        /// </summary>
        public static EnrollementReturn SetAdditionDeduction(ESDataModel db, EnrollementData data)
        {
            var returndata = new EnrollementReturn();
            // Starts as an empty string so the += appends below build on a non-null value.
            returndata.ErrorMessage = "";

            //tem que estar indicado se é individuo ou entidade
            if (data.IND_ID == null && data.ENT_ID == null)
            {
                // Neither owner id was given.
                returndata.ErrorMessage += "Tem que ser indicado o ID do individuo ou ID da entidade (IND_ID/ENT_ID)" + System.Environment.NewLine;
            }

            if (data.IND_ID != null && data.ENT_ID != null)
            {
                // Both owner ids were given, so ownership would be ambiguous.
                returndata.ErrorMessage += "Não podem estar preenchidos ambos os ID's, individuo e entidade (IND_ID/ENT_ID)" + System.Environment.NewLine;
            }

            //ID do cetro/projeto

            if (data.CPR_ID == null && string.IsNullOrWhiteSpace(data.INS_DOCCENTRO))
            {
                // A row tied to a document center (INS_DOCCENTRO) skips the rate and center
                // lookups, so these ids are only demanded otherwise.
                returndata.ErrorMessage += "O ID do centro/projeto tem que estar preenchido (CPR_ID)" + System.Environment.NewLine;
            }

            //ID da taxa

            if (data.TAX_ID == null && string.IsNullOrWhiteSpace(data.INS_DOCCENTRO))
            {
                returndata.ErrorMessage += "O ID da taxa tem que estar preenchido (TAX_ID)" + System.Environment.NewLine;
            }

            //Tipo (se é abatimento, acrescimo ou suspensão) - se é Null ou vazio

            if (string.IsNullOrEmpty(data.INS_TIPO) || !"B,C,S".Contains(data.INS_TIPO))
            {
                // Rejects a null or empty type, and any type that is not part of the "B,C,S" list.
                returndata.ErrorMessage += "O campo INS_TIPO só aceita os seguintes valores B (para abatimentos), C (para acréscimos) ou S (para suspensões))" + System.Environment.NewLine;
            }

            //inicio e termino - se são null

            if (data.INS_INICIO == null)
            {
                returndata.ErrorMessage += "A data de inicio tem que estar preenchida (INS_INICIO)" + System.Environment.NewLine;
            }

            if (data.INS_TERMINO == null)
            {
                returndata.ErrorMessage += "A data de término tem que estar preenchida (INS_TERMINO)" + System.Environment.NewLine;

            }

            //valor positivo/negativo abat/acresc => se é abat, individuo e tem que ser negativo

            if ((data.INS_PRECO > 0 || data.INS_QUANT <= 0) && data.INS_TIPO == "B")
            {
                // Example: price -10 and quantity 1 pass, while price 5 or quantity 0 fails. With
                // a null price or quantity the lifted comparisons are false, so only a non-null
                // wrong value is rejected.
                returndata.ErrorMessage += "Os Abatimentos têm que ter um preço unitário negativo e quantidade positiva" + System.Environment.NewLine;

            }

            if ((data.INS_PRECO < 0 || data.INS_QUANT <= 0) && data.INS_TIPO == "C")
            {
                // Additions reject a negative price, for example -5 with quantity 2.
                returndata.ErrorMessage += "Os Acréscimos têm que ter um preço unitário positivo e quantidade positiva" + System.Environment.NewLine;
            }

            if ((data.INS_PRECO > 0 || data.INS_QUANT <= 0) && data.INS_TIPO == "S")
            {
                // Suspensions are held to the same sign rule as deductions: a price of zero or
                // less and a positive quantity.
                returndata.ErrorMessage += "As Suspensões têm que ter um preço unitário negativo ou zero e quantidade positiva";
            }

            //valor de iva é obrigatório e são de entidade.

            if (data.INS_IVACOD == null && string.IsNullOrWhiteSpace(data.INS_DOCCENTRO))
            {
                // The VAT code is demanded only outside the document-center path.
                returndata.ErrorMessage += "A indicação do IVA é obrigatória (INS_IVACOD)" + System.Environment.NewLine;

            }

            //defesa de dados
            if (data.INS_DESFAMCOD != null)
            {
                if (data.INS_RESPINDID == null)
                {
                    // A family discount is tied to a head of household, so the responsible
                    // individual must be named.
                    returndata.ErrorMessage += "O desconto de familiar obriga a indicação do cabeça de casal (INS_RESPINDID" + System.Environment.NewLine;
                }
            }

            // Company billing needs the entity that will be billed.
            if (data.INS_MPID == (int)ESPORT.Enums.PaymentType.FACTEMP) //Faturação da Empresa
            {
                if (data.INS_RESPENTID == null)
                {
                    returndata.ErrorMessage += "O meio de pagamento Facturação à Empresa obriga a indicação da entidade responsavel (INS_RESPENTID)" + System.Environment.NewLine;
                }
            }
            //em suspensões tem que ter os ids todos.

            if (data.INS_TIPO == "S" && (data.INS_TSUSID == null || data.INS_SUSID == null || data.INS_SUSINSID == null))
            {
                // A suspension row must carry all three suspension ids.
                returndata.ErrorMessage += "Suspensões obrigam a indicação do ID do tipo de suspensão, ID da suspensão e ID da inscrição da suspensão (INS_TSUSID, INS_SUSID e INS_SUSINSID)" + System.Environment.NewLine;
            }
            else if (data.INS_TIPO != "S" && (data.INS_TSUSID != null || data.INS_SUSID != null || data.INS_SUSINSID != null))
            {
                // Any B or C row that carries even one suspension id is rejected, so those ids
                // mark suspension rows only.
                returndata.ErrorMessage += "No lançamento de abatimentos/acréscimos, não devem ser indicados o ID do tipo de suspensão, ID da suspensão e ID da inscrição da suspensão (INS_TSUSID, INS_SUSID e INS_SUSINSID)" + System.Environment.NewLine;

            }
            if (!string.IsNullOrWhiteSpace(returndata.ErrorMessage))
            {
                // Returns with only the accumulated message, and nothing is written.
                return returndata;
            }

            if (data.INS_DESCOD == null)
            {
                // Without a discount code, any percentage sent is dropped so it cannot lower the
                // stored price or block the paid flag.
                data.INS_DESPERC = 0;
            }
            // The returned object from SetEnrollement replaces the local one, so its result
            // reaches the caller unchanged.
            returndata = SetEnrollement(db, data);
            return returndata;

        }

        /// <summary>
        /// Creates one enrollment row and everything that depends on it. Database writes happen at
        /// several points: owner center and member number updates, the row itself, and the final
        /// save after the helpers.
        /// </summary>
        public static EnrollementReturn SetEnrollement(ESDataModel db, EnrollementData data)
        {
            // 100 stands for a full percentage, used both for company coverage and to detect a
            // fully discounted enrollment.
            const decimal PERCENTAGEM = 100;
            var returndata = new EnrollementReturn();

            string NIB = string.Empty;
            string RefSDD = null;
            // Starts at 0 and is set to 1 only where the last debit date is moved to the end date.
            byte? pago = 0;

            // Cleared so a new row never carries an SDD emission date from the caller.
            data.INS_SDDEMISSAO = null;

            // An individual enrolling on a rate whose cost is carried by the entity ("E") gets
            // 100% assigned to the company.
            if (data.IND_ID != null && data.INS_TIPO == null && data.INS_PROTEMP == "E")
            {
                data.INS_PERCEMP = PERCENTAGEM;
            }

            if (data.INS_DESCOD == null)
            {
                data.INS_DESPERC = 0;
            }

            // Any message from ValidateEnrollementData aborts before the database is touched.
            returndata.ErrorMessage = ValidateEnrollementData(data);
            if (!string.IsNullOrWhiteSpace(returndata.ErrorMessage))
            {
                // -1 tells the caller the validation failed.
                returndata.RETVALUE = -1;
                return returndata;
            }

            // Individual is tested first and Entity is used otherwise, so one of the two must be
            // loaded on the data object by this point.
            var estado = data.Individual != null ? data.Individual.ind_estado : data.Entity.ent_estid;
            var idestadoinscricao = data.Individual != null ? data.Individual.ind_cenidinsc : data.Entity.ent_cenidinsc;

            // Only for direct debit are the bank account and SDD mandate reference copied from the
            // owner, taking them from the entity when there is one. Otherwise NIB stays empty and
            // RefSDD stays null.
            if (data.INS_MPID == (int)ESPORT.Enums.PaymentType.DD) // Débito Direto Autorizado
            {
                if (data.Entity != null)
                {
                    NIB = data.Entity.ent_nib;
                    RefSDD = data.Entity.ent_refsdd;
                }
                else
                {
                    NIB = data.Individual.ind_nib;
                    RefSDD = data.Individual.ind_refsdd;
                }
            }

            // Rate and center stay null on the document-center path, which is why later code reads
            // tax with ?. there.
            spotaxas tax = null;
            spocenproj cp = null;
            Guid? idAcordo = null;
            // Quantity per unit taken from the rate. It decides whether tickets are printed and is
            // passed to each ticket.
            decimal? qtacumulada = 0;

            const int RESIDENTE = 3;
            const int NAORESIDENTE = 4;

            // Everything tied to a rate (dates, member number, paid flag, owner center) runs only
            // when no document center is given.
            if (string.IsNullOrWhiteSpace(data.INS_DOCCENTRO))
            {
                tax = db.spotaxas.Find(data.TAX_ID);
                cp = db.spocenproj.Find(data.CPR_ID);
                // A "Carregamento" rate measured in "Valor" always accumulates sessions. The
                // stored ins_qtacumulada depends on this flag.
                tax.tax_acumulasessoes = (tax.tax_tipo.Equals("Carregamento") && tax.tax_unidmed.Equals("Valor")) ? true : tax.tax_acumulasessoes;

                // Null is treated as false so the == false test in the quota branch admits rates
                // with no value set.
                tax.tax_naoatribuinsocio = tax.tax_naoatribuinsocio ?? false;

                qtacumulada = tax.tax_quant ?? decimal.Zero;
                // For third-party rates, a third party sent by the caller wins, and the rate's own
                // individual is the fallback.
                data.INS_PTINDID = tax.tax_terceiro == true ? (data.INS_PTINDID ?? tax.tax_indid) : data.INS_PTINDID;

                // A resident or non-resident owner enrolling on a main-receipt rate has its
                // enrollment center moved to the project's center. This is saved at once, before
                // the enrollment row exists.
                if (estado != null && (estado == RESIDENTE || estado == NAORESIDENTE) && tax.tax_recprincipal == true && idestadoinscricao != cp.cpr_cenid)
                {
                    if (data.Entity != null)
                    {
                        data.Entity.ent_cenidinsc = cp.cpr_cenid;
                        db.spoentidades.Attach(data.Entity);
                        db.SaveChanges();
                    }
                    else
                    {
                        data.Individual.ind_cenidinsc = cp.cpr_cenid;
                        db.spoindividuos.Attach(data.Individual);
                        db.SaveChanges();
                    }
                }

                //Se a taxa for de entidade
                if (data.INS_TIPO == null && tax.tax_protemp.Equals("E"))
                {
                    // Generates an agreement id for entity rates linked to an individual rate. It
                    // is stored on the row and passed to SetEnrollementInstitutionalAgreement.
                    if (tax.tax_taxindividual != null)
                    {
                        idAcordo = Guid.NewGuid();
                    }
                }

                if (tax.tax_tipo.ToUpper().Equals("PONTUAL"))
                {
                    // A one-off rate covers a single day, so the end date equals the start date.
                    data.INS_TERMINO = data.INS_INICIO;
                }

                // By default the last debit is the day before the start, so a start on the 1st of
                // a month gives the last day of the previous month, meaning nothing has been
                // debited yet.
                if (data.INS_DATAULTDEB == null)
                { data.INS_DATAULTDEB = data.INS_INICIO.Value.AddDays(-1); }
                //quotas diferencidas 09/10/2022
                if (tax.tax_unidut.Equals("QU") && data.INS_TIPO == null)
                {
                    // Membership quotas ("QU") on regular enrollments apply only to individuals,
                    // and only when the rate allows member assignment. Without a birth date,
                    // neither the member number nor the end date is changed.
                    if (data.ENT_ID == null)
                    {
                        if (tax.tax_naoatribuinsocio == false)
                        {
                            var dataIndividuo = data.Individual.ind_dtnasc;
                            if (dataIndividuo != null)
                            {
                                var datauno = (DateTime)dataIndividuo;
                                if (data.Individual.ind_socion == null)
                                {
                                    // The member number taken is the one after the current
                                    // highest.
                                    data.Individual.ind_socion = (db.spoindividuos.Max(p => p.ind_socion) ?? 0) + 1;
                                    db.spoindividuos.Attach(data.Individual);
                                    db.SaveChanges();
                                }

                                if (tax.tax_idademaxima != null)
                                {
                                    // GetMembershipFeeEndDate receives the birth date, the current
                                    // end date, the rate's maximum age and the value of
                                    // configuration entry 400, and may return null.
                                    data.INS_TERMINO = GetMembershipFeeEndDate(datauno, (DateTime)data.INS_TERMINO, (short)tax.tax_idademaxima, db.spoconf.FirstOrDefault(e => e.spo_id == 400)?.spo_valor); //get quota 
                                    if (data.INS_TERMINO != null)
                                    {
                                        data.INS_TERMINO = ((DateTime)data.INS_TERMINO).ToEndOfMonth().Date;//get the last day of month
                                    }
                                }
                            }
                        }
                    }
                }
                // Regular enrollments with a nonzero price that is not fully discounted count as
                // paid up to their end date. The exceptions are projects of type "S" and value
                // top-up rates.
                if (data.INS_TIPO == null && (data.INS_PRECO != 0 && data.INS_DESPERC != PERCENTAGEM))
                {
                    if (!tax.spocenproj.spoprojectos.pro_tipo.Equals("S") && !(tax.tax_tipo.Equals("Carregamento") && tax.tax_unidmed.Equals("Valor")))
                    {
                        //atualiza a ultima data de debito caso seja diferente de pré-pagamento
                        data.INS_DATAULTDEB = data.INS_TERMINO;
                        pago = 1;
                    }
                }

                //end fees


            }
            if (data.INS_ID == null)
            {
                // The id is created here when absent, because the row, the tickets and the helpers
                // below all use it.
                data.INS_ID = Guid.NewGuid();
            }
            //data de transferencia - dados de data e promoções a null.

            //promoções
            if (data.INS_TIPO == null && tax?.tax_promid != null && tax?.tax_prominicio <= data.INS_INICIO && tax?.tax_promtermino >= data.INS_INICIO && data.INS_TRANSFERENCIA != true)
            {
                // Looks for an active promotion master that overlaps the enrollment period and is
                // applied as a discount or progressive discounts, taking the first match. The
                // caller-supplied check on the rate's promotion window and on transfers has
                // already passed.
                var prm = db.spopromocoes_master.Where(p => p.prm_id == tax.tax_promid && p.prm_status == true && p.prm_dtinicio <= data.INS_TERMINO && p.prm_dttermino >= data.INS_INICIO && (p.prm_formaaplicacao.ToUpper() == "DESCONTO" || p.prm_formaaplicacao.ToUpper() == "DESCONTOS PROGRESSIVOS")).FirstOrDefault();

                if (prm != null)
                {
                    // A matching promotion replaces any discount code and percentage set earlier,
                    // including the zero forced when no code was sent.
                    data.INS_DESCOD = prm.prm_descod;
                    data.INS_DESPERC = prm.prm_percdesc;

                    //desconto progressivo

                    data.INS_DESPROCOD1 = prm.prm_desid1;
                    // Each of the six progressive tiers copies a code, percentage, number of
                    // periods and points onto the data object so they end up in the row.
                    data.INS_DESPROPERC1 = prm.prm_percdesc1;
                    data.INS_DESPRONPER1 = prm.prm_nperiodos1;
                    data.INS_DESPROPON1 = prm.prm_pontos1;

                    data.INS_DESPROCOD2 = prm.prm_desid2;
                    data.INS_DESPROPERC2 = prm.prm_percdesc2;
                    data.INS_DESPRONPER2 = prm.prm_nperiodos2;
                    data.INS_DESPROPON2 = prm.prm_pontos1;

                    data.INS_DESPROCOD3 = prm.prm_desid3;
                    data.INS_DESPROPERC3 = prm.prm_percdesc3;
                    data.INS_DESPRONPER3 = prm.prm_nperiodos3;
                    data.INS_DESPROPON3 = prm.prm_pontos1;

                    data.INS_DESPROCOD4 = prm.prm_desid4;
                    data.INS_DESPROPERC4 = prm.prm_percdesc4;
                    data.INS_DESPRONPER4 = prm.prm_nperiodos4;
                    data.INS_DESPROPON4 = prm.prm_pontos1;

                    data.INS_DESPROCOD5 = prm.prm_desid5;
                    data.INS_DESPROPERC5 = prm.prm_percdesc5;
                    data.INS_DESPRONPER5 = prm.prm_nperiodos5;
                    data.INS_DESPROPON5 = prm.prm_pontos1;

                    data.INS_DESPROCOD6 = prm.prm_desid6;
                    data.INS_DESPROPERC6 = prm.prm_percdesc6;
                    data.INS_DESPRONPER6 = prm.prm_nperiodos6;
                    data.INS_DESPROPON6 = prm.prm_pontos1;

                }
            }




            //inscrição
            var inscricao = new spoinscricoes
            {
                ins_id = data.INS_ID.Value,
                ins_indid = data.Individual?.ind_id,
                ins_entid = data.Entity?.ent_id,
                ins_status = true,
                ins_cprid = data.CPR_ID,
                ins_txpid = data.TAX_ID,
                ins_prmid = data.PRM_ID,
                ins_tipo = data.INS_TIPO,
                ins_inicio = data.INS_INICIO,
                ins_termino = data.INS_TERMINO,
                ins_preco = data.INS_PRECO,
                ins_quant = data.INS_QUANT,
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
                ins_ivacod = data.INS_IVACOD,
                ins_ivaperc = data.INS_IVAPERC,
                ins_japago = data.VALOR_LIQUIDADO,
                ins_qtacumulada = (tax != null && tax.tax_acumulasessoes == true) ? data.INS_QUANT : 0,
                ins_qtconsumida = 0,
                ins_dataultdeb = data.INS_DATAULTDEB,
                ins_ptindid = data.INS_PTINDID,
                ins_respindid = data.INS_RESPINDID,
                ins_respentid = data.INS_RESPENTID,
                ins_percentagem = data.INS_PERCEMP,
                ins_idacordo = idAcordo,
                ins_tsusid = data.INS_TSUSID,
                ins_susid = data.INS_SUSID,
                ins_susinsid = data.INS_SUSINSID,
                ins_docempid = data.INS_DOCEMPID,
                ins_doccentro = data.INS_DOCCENTRO,
                ins_doccodtd = data.INS_DOCCODTD,
                ins_docnumero = data.INS_DOCNUMERO,
                ins_nperiodos = data.INS_NPERIODOS,
                ins_npagam = data.INS_NPAGAM,
                ins_pago = pago ?? data.INS_PAGO,
                ins_jarenovou = 0,
                ins_renovoude = data.INS_RENOVOUDE,
                ins_jacancelou = false,
                ins_mpid = data.INS_MPID,
                ins_mpinicio = (data.INS_MPID == (int)ESPORT.Enums.PaymentType.DD || data.INS_MPID == (int)ESPORT.Enums.PaymentType.FACTEMP ? data.INS_INICIO : null),
                ins_nib = NIB,
                ins_refsdd = RefSDD,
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
                ins_dtmodified = DateTime.Now

            };

            // The row is saved before the helpers run, because they work with its id.
            db.spoinscricoes.Add(inscricao);
            db.SaveChanges();



            if (data.INS_TIPO == null)
            {
                // Printable rates with a positive quantity per unit, outside projects of type "L",
                // get one ticket per unit. Quantity 3 gives three calls, and 2.5 also gives three
                // (2.5, 1.5, 0.5).
                if (tax?.tax_imprime == true && qtacumulada > 0 && cp.spoprojectos.pro_tipo != "L")
                {
                    for (decimal i = data.INS_QUANT ?? decimal.Zero; i > 0; i--)
                    {
                        SetTicketIdentifier(db, data.IDUSER.Value, null, data.INS_ID.Value, null, null, qtacumulada, null, null, null, null, null);
                    }
                }
            }

            // The follow-up helpers need the loaded rate, so they run only outside the
            // document-center path.
            if (string.IsNullOrWhiteSpace(data.INS_DOCCENTRO))
            {
                // Receives the saved row id so vouchers can refer to the enrollment.
                SetEnrollementVoucher(db, tax, data, inscricao.ins_id);


                SetEnrollementPromotions(db, tax, data, NIB, RefSDD);

                // Takes the row by ref, so the package logic can work on the same tracked entity.
                SetEnrollementPackages(db, tax, data, NIB, RefSDD, ref inscricao);

                // Reuses the agreement id and paid flag worked out above.
                SetEnrollementInstitutionalAgreement(db, tax, data, NIB, RefSDD, idAcordo, pago);

                //descontos por grau de parentesco
                if (tax.tax_descfam == true)
                {
                    // Family-degree discounts are recalculated for the individual only. Entities
                    // skip this step.
                    if (data.IND_ID != null)
                    {
                        EnrollementFamilyAgreement(db, (Guid)data.IND_ID);
                    }
                }

                //Suspensões
                if (data.INS_TIPO == null && tax.tax_suspensoes == true)
                {
                    if (data.IND_ID != null)
                    {
                        // Picks the individual's active suspensions that apply to every enrollment
                        // and whose sus_adata and sus_dadata fall within the enrollment's start
                        // and end. The query is untracked and runs when the loop starts.
                        var espc = db.sposuspensoes.AsNoTracking()
                    .Where(p => p.sus_indid == data.IND_ID && p.sus_status == true && p.sus_todas == true && p.sus_adata >= data.INS_INICIO && p.sus_dadata <= data.INS_TERMINO);
                        var vErrorMsg = "";
                        List<spoinscricoes> inscricoessuspensao = new List<spoinscricoes>();

                        foreach (var espactual in espc)
                        {
                            // Each matching suspension is applied to the new enrollment with
                            // sus_dadata and sus_adata passed in that order.
                            if (!SetSuspension(db, data, ref vErrorMsg, espactual.spotsuspensoes, inscricoessuspensao, (DateTime)espactual.sus_dadata, (DateTime)espactual.sus_adata, espactual.sus_obs, false, false))
                            {
                                // On the first failure the method returns with its message. The
                                // enrollment row saved above stays in place, and debts are not
                                // recalculated.
                                returndata.ErrorMessage += vErrorMsg;
                                return returndata;
                            }
                        }
                    }
                }
            }

            // Saves the changes made by the helpers before the owner's debt is recomputed from the
            // stored rows.
            db.SaveChanges();

            //Atualizar a dívida da Inscrição (total do debito restante para liquidar na tabela inscrições
            SetInscriptionDebts(db, data.IND_ID, data.ENT_ID);

            // Debts are recalculated for the individual or entity after the final save, and on
            // success the return carries no error message from this method.
            return returndata;
        }


        #endregion
    }
}
