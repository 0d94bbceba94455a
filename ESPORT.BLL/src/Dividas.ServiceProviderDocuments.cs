/*
 * Builds billing document object graphs (masters, detail lines, justification rows and per-code
 * IVA rows) from service-provider charge rows and returns them. No SaveChanges call is made here.
 * Rows are walked company by company in ascending company id. A new master starts when the
 * individual or company differs from the previous row, a new detail when the inscription changes,
 * and a new justification when the inscription type changes within a detail. Inscription,
 * individual, card and IVA data are read through one context, which is opened here only when the
 * caller passes null. A second pass sums justifications into detail and document totals, spreads
 * quantity discounts over months, and fills IVA rows for document types not starting with "RE".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.DataModel;
using Shared.Utils.Utilities;

namespace ESPORT.BLL
{
    [Serializable]
    public partial class Dividas
    {
        /// <summary>
        /// Cria uma factura
        /// </summary>
        /// <param name="ctx"> Utilizado para manter a mesma instancia do context para poder remover um objecto já existente na instancia</param>
        /// <param name="_DividasList"> Lista de dividas </param>
        /// <param name="BillingCenter"> Centro do documento </param>
        /// <param name="DocumentType"> Tipo do documento </param>
        /// <param name="UserId"> Id do utilizador</param>
        /// <returns> Lista dos documentos criados </returns>
        public static List<spodocumentos_master> CreateDocumentStructureFromServiceProviders(ESDataModel ctx, List<spofacturacaoprestadores_justificacao> _DividasList, string BillingCenter, string DocumentType, Guid UserId)
        {
            // Each input row counts as one unit. "F" rows add it to a running quantity, and other
            // rows set the quantity to it.
            int qtd = 1;
            // Used only in the totals pass. Multiplying by it negates a detail discount that has
            // the same sign as the detail's unit price.
            int valor = -1;  // Util para inverter o valor positivo ou negativo do valor a inserir na descrição do movimento

            // Set only when this method opens its own context. The finally block then disposes
            // that context and leaves a caller-supplied one open.
            bool createCtxInstance = false;

            // Masters are appended in the order they are closed. The last open master is appended
            // only after the row loop ends.
            List<spodocumentos_master> masterList = new List<spodocumentos_master>();

            try
            {
                // These working objects are replaced by the zero-initialised instances further
                // down before any row is processed.
                spodocumentos_master master = new spodocumentos_master();
                spodocumentos_detalhe CurrentDetail = new spodocumentos_detalhe();
                spodocumentos_justificacao detailJust = new spodocumentos_justificacao();
                // Holds the inscription type of the justification now being filled for the current
                // detail. Null means none has been started for that detail yet.
                string taxaSaved = null;
                // First day of the month the current justification opened in. It becomes that
                // justification's start date and, for future months, its deferral month.
                DateTime salvedJusAnoMes = DateTime.Today;
                // Company id of the master being filled. The -1 start value is compared with the
                // first row's company id to force the first document open.
                int? currentCompanyBatch = -1;
                spoindividuos Individual = null;

                // When no context is supplied, one is loaded here with an unlimited command
                // timeout. The loops below issue several queries per row against it.
                if (ctx == null)
                {
                    ctx = EFLoader.LoadInstance();
                    ctx.Database.CommandTimeout = int.MaxValue;
                    createCtxInstance = true;
                }

                // Holds one entry per distinct company among the rows, with the fpj_indid of that
                // company's first row. Only IdEmpresa drives the loops below.
                List<ColaboradoresEmpresa> Colaboradores = new List<ColaboradoresEmpresa>();

                foreach (int empresaID in _DividasList.Select(x => x.eclaborador.eli_empresa.ent_id).Distinct())
                {
                    // Distinct already makes each company id unique, so this check never skips
                    // one.
                    if (!Colaboradores.Any(x => x.IdEmpresa == empresaID))
                    {
                        ColaboradoresEmpresa colab = new ColaboradoresEmpresa();
                        colab.IdColaborador = _DividasList.Where(x => x.eclaborador.eli_empresa.ent_id == empresaID).FirstOrDefault().fpj_indid;
                        colab.IdEmpresa = empresaID;
                        Colaboradores.Add(colab);
                    }
                }
                var colab1 = Colaboradores.Any(x => x.IdColaborador != null);

                // Document totals start at zero so the totals pass can accumulate into them with
                // +=.
                master = new spodocumentos_master()
                {
                    cma_desconto = 0,
                    cma_iliquido = 0,
                    cma_ivaintermedio = 0,
                    cma_ivaisento = 0,
                    cma_ivanormal = 0,
                    cma_ivaoutros = 0,
                    cma_ivareduzido = 0,
                };

                // Detail counters start at zero, so the first "F" row's += on cde_quant yields
                // one.
                CurrentDetail = new spodocumentos_detalhe()
                {
                    cde_quant = 0,
                    cde_valordesconto = 0,
                    cde_valordescquant = 0,
                    cde_valormulta = 0
                };

                detailJust = new spodocumentos_justificacao()
                {
                    jus_quant = 0,
                    jus_valordesconto = 0,
                    jus_valordescquant = 0,
                    jus_valormulta = 0
                };

                // A null cma_indid and cma_entid on the master is how the row loop recognises that
                // no document has been opened yet.
                taxaSaved = null;
                salvedJusAnoMes = DateTime.Today;

                master.cma_indid = null;
                // Justifications refer to their detail through this generated id. A null cde_insid
                // makes the first row open the detail without closing a previous one.
                CurrentDetail.cde_id = Guid.NewGuid();
                CurrentDetail.cde_insid = null;
                detailJust.jus_id = Guid.NewGuid();

                currentCompanyBatch = -1;
                Individual = null;

                // Rows are grouped by company in ascending id and otherwise keep their input
                // order. A master splits whenever consecutive rows differ in fpj_indid, so
                // non-adjacent rows of one individual land on separate documents.
                foreach (ColaboradoresEmpresa colaboradoresEmpresa in Colaboradores.OrderBy(i => i.IdEmpresa).ToList())
                {
                    foreach (spofacturacaoprestadores_justificacao item in _DividasList.Where(c => c.eclaborador.eli_empresa.ent_id == colaboradoresEmpresa.IdEmpresa).ToList())
                    {
                        // The row's inscription supplies tax, discount, price and description
                        // data. Its members are read without a null check, so it must exist.
                        var InsTaxa = ctx.spoinscricoes.Where(I => I.ins_id == item.fpj_insid).FirstOrDefault();
                        // Only fpj_indid and the company are compared. A change in fpj_entid
                        // alone, with the same fpj_indid, keeps the current master.
                        if (master.cma_indid != item.fpj_indid || currentCompanyBatch != colaboradoresEmpresa.IdEmpresa)
                        {
                            currentCompanyBatch = colaboradoresEmpresa.IdEmpresa;

                            // With both customer ids still null, the current master is filled in
                            // place instead of being closed and replaced.
                            if (master.cma_indid == null && master.cma_entid == null)
                            {
                                #region Cria o documento

                                master.cma_empid = currentCompanyBatch.Value;
                                CurrentDetail.cde_empid = currentCompanyBatch.Value;
                                master.cma_centro = BillingCenter;
                                master.cma_codtd = DocumentType;
                                master.cma_dataemi = DateTime.Now;

                                // The customer comes from the row, either an individual through
                                // fpj_indid or an entity through fpj_entid.
                                master.cma_indid = item.fpj_indid;
                                master.cma_entid = item.fpj_entid;

                                // For an individual, the tax number, name, country, address and
                                // postal code are copied. The individual is read directly, so it
                                // must exist.
                                if (item.fpj_indid != null)
                                {
                                    Individual = ctx.spoindividuos.Where(I => I.ind_id == item.fpj_indid).FirstOrDefault();

                                    master.cma_nif = Individual.ind_ncont;
                                    master.cma_nome = Individual.ind_nome;
                                    master.cma_pais = Individual.ind_pais;
                                    // The two address lines are joined with one space, so a
                                    // missing second line leaves a trailing space.
                                    master.cma_morada = string.Concat(Individual.ind_morada1, " ", Individual.ind_morada2);
                                    master.cma_codpostal = Individual.ind_codpostal;

                                    // Among the individual's cards, the one with the highest
                                    // car_tipo supplies the visnum and visstr fields. With no
                                    // card, these stay unset.
                                    var cartoes = ctx.spocartoes.Where(C => C.car_indid == Individual.ind_id)?.OrderByDescending(p => p.car_tipo).FirstOrDefault();
                                    if (cartoes != null)
                                    {
                                        master.cma_visnum = cartoes.car_visnum;
                                        master.cma_visstr = cartoes.car_visstr;
                                    }
                                }

                                master.cma_opinsert = UserId;
                                master.cma_opmodified = UserId;
                                master.cma_status = true;
                                master.cma_via = 0;
                                #endregion
                            }
                            else
                            {
                                // Closes the previous document: its open justification is attached
                                // and its last detail is finished before a new master is opened
                                // for this row.
                                CurrentDetail.spodocumentos_justificacao.Add(detailJust);
                                // The period suffix is added only when the detail's inscription
                                // has a tax of type "Regular", compared case-insensitively. A
                                // missing inscription yields null and skips the suffix.
                                if (ctx.spoinscricoes.Where(I => I.ins_id == CurrentDetail.cde_insid).FirstOrDefault()?.spotaxas.tax_tipo.ToUpper() == "Regular".ToUpper())
                                {
                                    // If the justifications span more than one day, the suffix is
                                    // the resource word de, the earliest start as day and month,
                                    // the resource word a, then the latest end as day, month and
                                    // year. Otherwise, only the single day-month-year is appended.
                                    if (CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio) != CurrentDetail.spodocumentos_justificacao.Max(J => J.jus_dttermino))
                                    {
                                        CurrentDetail.cde_descricao += " " + Resources.Internal.de + " " + DateUtilities.DayMonth(CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + Resources.Internal.a + " " + DateUtilities.DayMonthYear(CurrentDetail.spodocumentos_justificacao.Max(J => J.jus_dttermino));
                                    }
                                    else
                                    {
                                        CurrentDetail.cde_descricao += " " + DateUtilities.DayMonthYear(CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio));
                                    }
                                }
                                // The closed detail and master are only added to in-memory
                                // collections here.
                                master.spodocumentos_detalhe.Add(CurrentDetail);
                                masterList.Add(master);

                                #region Cria novo documento
                                // The new master is built the same way as the first one, but from
                                // the current row.
                                master = new spodocumentos_master()
                                {
                                    cma_desconto = 0,
                                    cma_iliquido = 0,
                                    cma_ivaintermedio = 0,
                                    cma_ivaisento = 0,
                                    cma_ivanormal = 0,
                                    cma_ivaoutros = 0,
                                    cma_ivareduzido = 0,
                                };

                                CurrentDetail = new spodocumentos_detalhe()
                                {
                                    cde_id = Guid.NewGuid(),
                                    cde_quant = 0,
                                    cde_valordesconto = 0,
                                    cde_valordescquant = 0,
                                    cde_valormulta = 0
                                };

                                detailJust = new spodocumentos_justificacao()
                                {
                                    jus_quant = 0,
                                    jus_valordesconto = 0,
                                    jus_valordescquant = 0,
                                    jus_valormulta = 0
                                };

                                master.cma_empid = currentCompanyBatch.Value;
                                CurrentDetail.cde_empid = currentCompanyBatch;
                                master.cma_centro = BillingCenter;
                                master.cma_codtd = DocumentType;
                                master.cma_dataemi = DateTime.Now;

                                master.cma_indid = item.fpj_indid;
                                master.cma_entid = item.fpj_entid;

                                if (item.fpj_indid != null)
                                {
                                    Individual = ctx.spoindividuos.Where(I => I.ind_id == item.fpj_indid).FirstOrDefault();

                                    master.cma_nif = Individual.ind_ncont;
                                    master.cma_nome = Individual.ind_nome;
                                    master.cma_pais = Individual.ind_pais;
                                    master.cma_morada = string.Concat(Individual.ind_morada1, " ", Individual.ind_morada2);
                                    master.cma_codpostal = Individual.ind_codpostal;

                                    var cartoes = ctx.spocartoes.Where(C => C.car_indid == Individual.ind_id)?.OrderByDescending(p => p.car_tipo).FirstOrDefault();
                                    if (cartoes != null)
                                    {
                                        master.cma_visnum = cartoes.car_visnum;
                                        master.cma_visstr = cartoes.car_visstr;
                                    }
                                }

                                master.cma_opinsert = UserId;
                                master.cma_opmodified = UserId;
                                master.cma_status = true;
                                master.cma_via = 0;
                                #endregion
                            }
                        }
                        // A change of inscription starts a new detail line. This includes the null
                        // inscription of a freshly opened master. Consecutive rows of the same
                        // inscription share one detail.
                        if (CurrentDetail.cde_insid != item.fpj_insid)
                        {
                            // Only a detail that already has an inscription is closed. A fresh
                            // detail is reused as it is.
                            if (CurrentDetail.cde_insid != null)
                            {
                                // The closing detail's open justification is attached first, so
                                // its dates feed the period suffix computed next.
                                CurrentDetail.spodocumentos_justificacao.Add(detailJust);

                                if (ctx.spoinscricoes.Where(I => I.ins_id == CurrentDetail.cde_insid).FirstOrDefault()?.spotaxas.tax_tipo.ToUpper() == "Regular".ToUpper())
                                {
                                    if (CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio) != CurrentDetail.spodocumentos_justificacao.Max(J => J.jus_dttermino))
                                    {
                                        CurrentDetail.cde_descricao += " " + Resources.Internal.de + " " + DateUtilities.DayMonth(CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + Resources.Internal.a + " " + DateUtilities.DayMonthYear(CurrentDetail.spodocumentos_justificacao.Max(J => J.jus_dttermino));
                                    }
                                    else
                                    {
                                        CurrentDetail.cde_descricao += " " + DateUtilities.DayMonthYear(CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio));
                                    }
                                }

                                master.spodocumentos_detalhe.Add(CurrentDetail);

                                // Fresh objects keep the new inscription from writing into the
                                // detail and justification just closed.
                                CurrentDetail = new spodocumentos_detalhe()
                                {
                                    cde_id = Guid.NewGuid(),
                                    cde_quant = 0,
                                    cde_valordesconto = 0,
                                    cde_valordescquant = 0,
                                    cde_valormulta = 0
                                };

                                detailJust = new spodocumentos_justificacao()
                                {
                                    jus_quant = 0,
                                    jus_valordesconto = 0,
                                    jus_valordescquant = 0,
                                    jus_valormulta = 0
                                };
                            }

                            // Clearing taxaSaved makes this detail's first non-"Q" row open a new
                            // justification. The previous one is not attached again, because it
                            // was attached when the old detail closed.
                            taxaSaved = null;
                            // The year is read from the first four characters of fpj_anomes and
                            // the month from characters five and six. The value is stored as the
                            // first day of that month.
                            salvedJusAnoMes = new DateTime(Convert.ToInt32(item.fpj_anomes.Substring(0, 4)), Convert.ToInt32(item.fpj_anomes.Substring(4, 2)), 1);

                            // Document types starting with "RE", case-insensitively, carry no IVA
                            // region. Other types take the region of the inscription's IVA code,
                            // which must exist in spoiva.
                            if (!DocumentType.ToUpper().StartsWith("RE"))
                            {
                                var iva = ctx.spoiva.Where(p => p.iva_cod == InsTaxa.ins_ivacod).FirstOrDefault();
                                master.cma_ivacodregiao = iva.iva_codregiao;
                            }
                            else
                            {
                                master.cma_ivacodregiao = null;
                            }

                            // The detail repeats the master's company, centre, document type and
                            // number.
                            CurrentDetail.cde_empid = master.cma_empid;
                            CurrentDetail.cde_centro = master.cma_centro;
                            CurrentDetail.cde_codtd = master.cma_codtd;
                            CurrentDetail.cde_numero = master.cma_numero;
                            // The IVA code and percentage copied here later decide which
                            // spodocumentos_iva row this detail feeds and how much tax is
                            // extracted.
                            CurrentDetail.cde_codti = InsTaxa.ins_ivacod;
                            CurrentDetail.cde_perciva = InsTaxa.ins_ivaperc;
                            CurrentDetail.cde_descod = InsTaxa.ins_descod;
                            CurrentDetail.cde_desperc = InsTaxa.ins_desperc;

                            // Without a linked document, the line text is the tax description.
                            // With one, it is a reference to that document.
                            if (InsTaxa.ins_doccodtd == null)
                            {
                                CurrentDetail.cde_descricao = InsTaxa.spotaxas.tax_descricao;
                            }
                            else
                            {
                                // The linked company id is left-padded with zeros and cut to its
                                // last three characters. For example, 7 gives "007" and 1234 gives
                                // "234", as "00001234" keeps its final three.
                                CurrentDetail.cde_descricao =
                                    ESPORT.Resources.Internal.Documento + " " +
                                    InsTaxa.ins_doccentro + "." +
                                    ("0000" + InsTaxa.ins_docempid).Substring(("0000" + InsTaxa.ins_docempid).Length - 3) + "-" +
                                    InsTaxa.ins_doccodtd + "-" +
                                    InsTaxa.ins_docnumero;
                            }

                            CurrentDetail.cde_desfamcod = InsTaxa.ins_desfamcod;
                            CurrentDetail.cde_desfamperc = InsTaxa.ins_desfamperc;

                            #region Regime
                            // Picks the first of six regime tiers whose percentage is set and
                            // whose period count exceeds ins_npagam. For example, with ins_npagam
                            // 2, tier 1 with 2 periods is skipped and tier 2 with 5 periods is
                            // chosen. With no match, both fields are null.
                            if (InsTaxa.ins_desproperc1 != null && (InsTaxa.ins_despronper1 == null ? false : InsTaxa.ins_despronper1 > InsTaxa.ins_npagam))
                            {
                                CurrentDetail.cde_desprocod = InsTaxa.ins_desprocod1;
                                CurrentDetail.cde_desproperc = InsTaxa.ins_desproperc1;
                            }
                            else if (InsTaxa.ins_desproperc2 != null && (InsTaxa.ins_despronper2 == null ? false : InsTaxa.ins_despronper2 > InsTaxa.ins_npagam))
                            {
                                CurrentDetail.cde_desprocod = InsTaxa.ins_desprocod2;
                                CurrentDetail.cde_desproperc = InsTaxa.ins_desproperc2;
                            }
                            else if (InsTaxa.ins_desproperc3 != null && (InsTaxa.ins_despronper3 == null ? false : InsTaxa.ins_despronper3 > InsTaxa.ins_npagam))
                            {
                                CurrentDetail.cde_desprocod = InsTaxa.ins_desprocod3;
                                CurrentDetail.cde_desproperc = InsTaxa.ins_desproperc3;
                            }
                            else if (InsTaxa.ins_desproperc4 != null && (InsTaxa.ins_despronper4 == null ? false : InsTaxa.ins_despronper4 > InsTaxa.ins_npagam))
                            {
                                CurrentDetail.cde_desprocod = InsTaxa.ins_desprocod4;
                                CurrentDetail.cde_desproperc = InsTaxa.ins_desproperc4;
                            }
                            else if (InsTaxa.ins_desproperc5 != null && (InsTaxa.ins_despronper5 == null ? false : InsTaxa.ins_despronper5 > InsTaxa.ins_npagam))
                            {
                                CurrentDetail.cde_desprocod = InsTaxa.ins_desprocod5;
                                CurrentDetail.cde_desproperc = InsTaxa.ins_desproperc5;
                            }
                            else if (InsTaxa.ins_desproperc6 != null && (InsTaxa.ins_despronper6 == null ? false : InsTaxa.ins_despronper6 > InsTaxa.ins_npagam))
                            {
                                CurrentDetail.cde_desprocod = InsTaxa.ins_desprocod6;
                                CurrentDetail.cde_desproperc = InsTaxa.ins_desproperc6;
                            }
                            else
                            {
                                CurrentDetail.cde_desprocod = null;
                                CurrentDetail.cde_desproperc = null;
                            }
                            #endregion
                            // Recording the inscription id makes the next row of the same
                            // inscription skip this whole block.
                            CurrentDetail.cde_insid = InsTaxa.ins_id;

                            // A zero discount percentage with no discount code is stored as null.
                            // The family discount check below follows the same rule.
                            if (CurrentDetail.cde_descod == null && CurrentDetail.cde_desperc == 0)
                            {
                                CurrentDetail.cde_desperc = null;
                            }
                            if (CurrentDetail.cde_desfamcod == null && CurrentDetail.cde_desfamperc == 0)
                            {
                                CurrentDetail.cde_desfamperc = null;
                            }

                            // "F" rows, case-insensitively, add one to the quantity and use the
                            // inscription price. Other rows set the quantity to one and gross up
                            // fpj_valorinc by the IVA rate, so 100 at 23 percent gives 123.
                            if (item.fpj_taxterctt.ToUpper() == "F")
                            {
                                CurrentDetail.cde_quant += qtd;
                                CurrentDetail.cde_punit = InsTaxa.ins_preco;
                            }
                            else
                            {
                                CurrentDetail.cde_quant = qtd;
                                CurrentDetail.cde_punit = (item.fpj_valorinc ?? 0) * (1 + ((InsTaxa.ins_ivaperc ?? 0) / 100));
                            }
                            // The penalty starts at zero for the new detail. The totals pass later
                            // replaces it with the sum of its justifications.
                            CurrentDetail.cde_valormulta = 0;
                        }
                        else
                        {
                            // A repeat row of the same inscription only changes the quantity: "F"
                            // adds one and other types reset it to one. The unit price set by the
                            // detail's first row is kept.
                            if (item.fpj_taxterctt.ToUpper() == "F")
                            {
                                CurrentDetail.cde_quant += qtd;
                            }
                            else
                            {
                                CurrentDetail.cde_quant = qtd;
                            }
                        }
                        // "Q" inscriptions add no justification data. Their rows only affect the
                        // detail quantity.
                        if (InsTaxa.ins_tipo != "Q")
                        {
                            // A new justification starts when the inscription type differs from
                            // the one being filled. The previous justification is attached only if
                            // one was in progress.
                            if (taxaSaved != InsTaxa.ins_tipo)
                            {
                                if (taxaSaved != null)
                                {
                                    CurrentDetail.spodocumentos_justificacao.Add(detailJust);
                                }
                                if (InsTaxa.ins_tipo != "Q")
                                {
                                    taxaSaved = InsTaxa.ins_tipo;
                                    salvedJusAnoMes = new DateTime(Convert.ToInt32(item.fpj_anomes.Substring(0, 4)), Convert.ToInt32(item.fpj_anomes.Substring(4, 2)), 1);
                                }
                                detailJust = new spodocumentos_justificacao()
                                {
                                    jus_quant = 0,
                                    jus_valordesconto = 0,
                                    jus_valordescquant = 0,
                                    jus_valormulta = 0
                                };

                                detailJust.jus_id = Guid.NewGuid();
                            }

                            // Each row of one justification overwrites jus_anomes, so it ends as
                            // the last row's month. The start date stays at the month the
                            // justification opened with.
                            detailJust.jus_anomes = item.fpj_anomes;

                            // Both sides are compared as yyyyMM numbers. A month after the current
                            // one defers to the justification's opening month, and any other month
                            // uses the current month.
                            if (Convert.ToInt32(detailJust.jus_anomes) > Convert.ToInt32(DateTime.Today.ToString("yyyyMM")))
                            {
                                // Tem possibilidade de dar erro quando for do tipo not a nº
                                detailJust.jus_anomesdif = salvedJusAnoMes.ToString("yyyyMM");
                            }
                            else
                            {
                                detailJust.jus_anomesdif = DateTime.Today.ToString("yyyyMM");
                            }

                            // Links the justification to its detail through the detail's generated
                            // id.
                            detailJust.jus_cdeid = CurrentDetail.cde_id;

                            detailJust.jus_codti = InsTaxa.ins_ivacod;
                            detailJust.jus_perciva = InsTaxa.ins_ivaperc;
                            detailJust.jus_descod = InsTaxa.ins_descod;
                            detailJust.jus_desfamcod = InsTaxa.ins_desfamcod;
                            detailJust.jus_desfamperc = InsTaxa.ins_desfamperc;
                            detailJust.jus_desperc = InsTaxa.ins_desperc;

                            #region Regime
                            // This is the same tier selection as for the detail, so the detail and
                            // its justification carry the same regime discount.
                            if (InsTaxa.ins_desproperc1 != null && (InsTaxa.ins_despronper1 == null ? false : InsTaxa.ins_despronper1 > InsTaxa.ins_npagam))
                            {
                                detailJust.jus_desprocod = InsTaxa.ins_desprocod1;
                                detailJust.jus_desproperc = InsTaxa.ins_desproperc1;
                            }
                            else if (InsTaxa.ins_desproperc2 != null && (InsTaxa.ins_despronper2 == null ? false : InsTaxa.ins_despronper2 > InsTaxa.ins_npagam))
                            {
                                detailJust.jus_desprocod = InsTaxa.ins_desprocod2;
                                detailJust.jus_desproperc = InsTaxa.ins_desproperc2;
                            }
                            else if (InsTaxa.ins_desproperc3 != null && (InsTaxa.ins_despronper3 == null ? false : InsTaxa.ins_despronper3 > InsTaxa.ins_npagam))
                            {
                                detailJust.jus_desprocod = InsTaxa.ins_desprocod3;
                                detailJust.jus_desproperc = InsTaxa.ins_desproperc3;
                            }
                            else if (InsTaxa.ins_desproperc4 != null && (InsTaxa.ins_despronper4 == null ? false : InsTaxa.ins_despronper4 > InsTaxa.ins_npagam))
                            {
                                detailJust.jus_desprocod = InsTaxa.ins_desprocod4;
                                detailJust.jus_desproperc = InsTaxa.ins_desproperc4;
                            }
                            else if (InsTaxa.ins_desproperc5 != null && (InsTaxa.ins_despronper5 == null ? false : InsTaxa.ins_despronper5 > InsTaxa.ins_npagam))
                            {
                                detailJust.jus_desprocod = InsTaxa.ins_desprocod5;
                                detailJust.jus_desproperc = InsTaxa.ins_desproperc5;
                            }
                            else if (InsTaxa.ins_desproperc6 != null && (InsTaxa.ins_despronper6 == null ? false : InsTaxa.ins_despronper6 > InsTaxa.ins_npagam))
                            {
                                detailJust.jus_desprocod = InsTaxa.ins_desprocod6;
                                detailJust.jus_desproperc = InsTaxa.ins_desproperc6;
                            }
                            else
                            {
                                detailJust.jus_desprocod = null;
                                detailJust.jus_desproperc = null;
                            }
                            #endregion

                            // A zero percentage with no code becomes null, matching the detail's
                            // handling.
                            if (detailJust.jus_descod == null && detailJust.jus_desperc == 0)
                            {
                                detailJust.jus_desperc = null;
                            }
                            if (detailJust.jus_desfamcod == null && detailJust.jus_desfamperc == 0)
                            {
                                detailJust.jus_desfamperc = null;
                            }

                            // Each justification covers one calendar month, from salvedJusAnoMes
                            // to that month's last day through the ToEndOfMonth extension.
                            detailJust.jus_dtinicio = salvedJusAnoMes;
                            detailJust.jus_dttermino = salvedJusAnoMes.ToEndOfMonth();

                            // Quantity and unit price follow the same "F" or other rule as the
                            // detail.
                            if (item.fpj_taxterctt.ToUpper() == "F")
                            {
                                detailJust.jus_quant += qtd;

                                detailJust.jus_punit = InsTaxa.ins_preco;
                            }
                            else
                            {
                                detailJust.jus_quant = qtd;
                                detailJust.jus_punit = (item.fpj_valorinc ?? 0) * (1 + ((InsTaxa.ins_ivaperc ?? 0) / 100));
                            }

                        }
                    }
                }

                // The last justification, detail and master are never closed inside the loop, so
                // they are attached here.
                CurrentDetail.spodocumentos_justificacao.Add(detailJust);

                #region Descrição do último detalhe
                // Finishes the last detail's description from its inscription. A "Regular" tax
                // without a linked document gets the period suffix. A linked document gets the
                // resource word de and the earliest start date.
                var Doc = ctx.spoinscricoes.Where(D => D.ins_id == CurrentDetail.cde_insid).FirstOrDefault();
                if (Doc != null)
                {
                    if (Doc.ins_doccodtd == null)
                    {
                        if (Doc.spotaxas.tax_tipo.ToUpper() == "Regular".ToUpper())
                        {
                            if (CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio) != CurrentDetail.spodocumentos_justificacao.Max(J => J.jus_dttermino))
                            {
                                CurrentDetail.cde_descricao += " " + Resources.Internal.de + " " + DateUtilities.DayMonth(CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + Resources.Internal.a + " " + DateUtilities.DayMonthYear(CurrentDetail.spodocumentos_justificacao.Max(J => J.jus_dttermino));
                            }
                            else
                            {
                                CurrentDetail.cde_descricao += " " + DateUtilities.DayMonthYear(CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio));
                            }
                        }
                    }
                    else if (Doc.ins_doccodtd != null)
                    {
                        CurrentDetail.cde_descricao += " " + Resources.Internal.de + " " + DateUtilities.DayMonthYear(CurrentDetail.spodocumentos_justificacao.Min(J => J.jus_dtinicio));
                    }
                }
                #endregion

                master.spodocumentos_detalhe.Add(CurrentDetail);
                masterList.Add(master);

                #region Junta-Linhas com as justificações

                // The totals pass runs only after every master is built. It derives detail and
                // document amounts from the justifications.
                foreach (spodocumentos_master doc in masterList)
                {
                    foreach (spodocumentos_detalhe detalhe in doc.spodocumentos_detalhe)
                    {
                        // Per detail, these accumulate over its justifications. preco is the sum
                        // of rounded quantity times rounded unit price; for example, 2 × 12.346
                        // gives 2 × 12.35 = 24.70. Math.Round here uses its default to-even rule
                        // at midpoints.
                        decimal desconto = 0;
                        decimal quant = 0;
                        decimal preco = 0;
                        decimal valorMulta = 0;
                        DateTime? inicio = null;
                        DateTime? fim = null;
                        foreach (spodocumentos_justificacao jus in detalhe.spodocumentos_justificacao)
                        {
                            // After each addition, the running discount is negated when it has the
                            // same sign as that justification's unit price, keeping it opposite to
                            // the price.
                            if (jus.jus_valordesconto != null)
                            {
                                desconto += (jus.jus_valordesconto ?? decimal.Zero);
                                if (desconto > 0 && jus.jus_punit > 0)
                                {
                                    desconto = desconto * -1;
                                }
                                else if (desconto < 0 && jus.jus_punit < 0)
                                {
                                    desconto = desconto * -1;
                                }
                            }

                            quant += Math.Round(jus.jus_quant ?? decimal.Zero, 2);
                            preco += Math.Round(jus.jus_quant ?? decimal.Zero, 2) * Math.Round(jus.jus_punit ?? decimal.Zero, 2);
                            if (jus.jus_valormulta != null)
                            {
                                valorMulta += Math.Round(jus.jus_valormulta ?? decimal.Zero, 2);
                            }

                            if (jus.jus_dtinicio < inicio)
                            {
                                inicio = jus.jus_dtinicio;
                            }
                            if (jus.jus_dttermino > fim)
                            {
                                fim = jus.jus_dttermino;
                            }
                        }
                        // The quantity, discount and penalty set while building are replaced by
                        // the sums just computed.
                        detalhe.cde_valordesconto = desconto;
                        detalhe.cde_quant = quant;
                        detalhe.cde_valormulta = valorMulta;

                        // Multiplying by valor (-1) negates a detail discount that has the same
                        // sign as the unit price; for example, 5 on a price of 20 becomes -5. The
                        // quantity discount below follows the same rule.
                        if (detalhe.cde_valordesconto > 0 && detalhe.cde_punit > 0)
                        {
                            detalhe.cde_valordesconto = detalhe.cde_valordesconto * valor;
                        }
                        else if (detalhe.cde_valordesconto < 0 && detalhe.cde_punit < 0)
                        {
                            detalhe.cde_valordesconto = detalhe.cde_valordesconto * valor;
                        }

                        if (detalhe.cde_valordescquant > 0 && detalhe.cde_punit > 0)
                        {
                            detalhe.cde_valordescquant = detalhe.cde_valordescquant * valor;
                        }
                        else if (detalhe.cde_valordescquant < 0 && detalhe.cde_punit < 0)
                        {
                            detalhe.cde_valordescquant = detalhe.cde_valordescquant * valor;
                        }

                        // The document discount adds both discount kinds. cma_iliquido adds preco
                        // plus the detail penalty.
                        doc.cma_desconto += ((detalhe.cde_valordesconto ?? 0) + (detalhe.cde_valordescquant ?? 0));
                        doc.cma_iliquido += preco + (detalhe.cde_valormulta ?? 0);

                        // Documents not starting with "RE" keep one spodocumentos_iva row per IVA
                        // code. Each row is created on first use from the spoiva entry for that
                        // code, which must exist.
                        if (!DocumentType.ToUpper().StartsWith("RE"))
                        {
                            var Iva = doc.spodocumentos_iva.Where(p => p.diva_ivacod == detalhe.cde_codti).FirstOrDefault();
                            if (Iva == null)
                            {
                                var taxaReferente = ctx.spoiva.Where(i => i.iva_cod == detalhe.cde_codti).FirstOrDefault();
                                Iva = new spodocumentos_iva();
                                Iva.diva_empid = doc.cma_empid;
                                Iva.diva_centro = doc.cma_centro;
                                Iva.diva_codregiao = taxaReferente.iva_codregiao;
                                Iva.diva_codtaxa = taxaReferente.iva_codtaxa;
                                Iva.diva_codtd = doc.cma_codtd;
                                Iva.diva_id = Guid.NewGuid();
                                Iva.diva_incidencia = 0;
                                Iva.diva_ivacod = detalhe.cde_codti;
                                Iva.diva_perciva = detalhe.cde_perciva;
                                
                                doc.spodocumentos_iva.Add(Iva);
                            }

                            // Line amounts include IVA, so the tax share is extracted. At 23
                            // percent, a total of 123 gives ivaATirar = 123 × 0.23 / 1.23 = 23 and
                            // adds 100 to the incidence. This uses the local sums, not the
                            // sign-adjusted cde_valordesconto.
                            decimal totalSemIvaTemp = (preco + valorMulta + desconto) + (detalhe.cde_valordescquant ?? 0);

                            decimal ivaATirar =
                                (totalSemIvaTemp * ((detalhe.cde_perciva ?? 0) / 100)) / (1 + ((detalhe.cde_perciva ?? 0) / 100));

                            decimal totalSemIva = (preco + valorMulta + desconto) + (detalhe.cde_valordescquant ?? 0) - ivaATirar;

                            Iva.diva_incidencia += totalSemIva;
                        }
                        // A non-zero quantity discount is spread, with its sign reversed, over the
                        // justifications whose month is the current one or later.
                        var Ajust = detalhe.cde_valordescquant ?? 0;

                        var Have = 0;
                        if (Ajust != 0)
                        {
                            for (int i2 = 0; i2 <= detalhe.spodocumentos_justificacao.Count - 1; i2++)
                            {
                                if (Convert.ToInt32(detalhe.spodocumentos_justificacao.ElementAt(i2).jus_anomes) >= Convert.ToInt32(DateTime.Today.ToString("yyyyMM")))
                                {
                                    Have += 1;
                                }
                            }
                            Ajust = Ajust * -1;

                            // Have must be at least one. With no justification in or after the
                            // current month, the decimal division throws DivideByZeroException.
                            var valorFinal = Math.Round((Ajust / Have), 2);

                            // The loop starts Have entries from the end, so it expects the
                            // qualifying justifications to be the last ones in the collection.
                            for (int i2 = (detalhe.spodocumentos_justificacao.Count - Have); i2 <= detalhe.spodocumentos_justificacao.Count - 1; i2++)
                            {
                                if (Convert.ToInt32(detalhe.spodocumentos_justificacao.ElementAt(i2).jus_anomes) >= Convert.ToInt32(DateTime.Today.ToString("yyyyMM")))
                                {
                                    // Traced for Ajust 10 and Have 3, where valorFinal is 3.33:
                                    // each of the three entries gets -3.33, leaving 6.67, 3.34,
                                    // then 0.01. Once the remainder falls below valorFinal, the
                                    // whole remainder is assigned and the loop stops at zero.
                                    if (Ajust < valorFinal)
                                    {                                        
                                        detalhe.spodocumentos_justificacao.ElementAt(i2).jus_valordescquant = Ajust * -1;
                                    }
                                    else
                                    {
                                        detalhe.spodocumentos_justificacao.ElementAt(i2).jus_valordescquant = (valorFinal * -1);
                                    }
                                    Ajust += (detalhe.spodocumentos_justificacao.ElementAt(i2).jus_valordescquant ?? 0);
                                }
                                if (Ajust == 0)
                                {
                                    break;
                                }
                            }
                            // A rounding remainder still left, such as the 0.01 above, is added
                            // negated to the last justification, making it -3.34 so the parts
                            // total -10.
                            if (Ajust > 0)
                            {
                                detalhe.spodocumentos_justificacao.ElementAt(detalhe.spodocumentos_justificacao.Count - 1).jus_valordescquant += (Ajust * -1);
                            }                            
                        }
                    }
                    // Each IVA row's tax is its incidence times its rate, rounded to two decimals;
                    // for example, 100 at 23 percent gives 23.00. The tax is added to the document
                    // bucket for diva_codtaxa (ISE, RED, INT, NOR or OUT, case-insensitive). Any
                    // other code adds to no bucket.
                    if (!DocumentType.ToUpper().StartsWith("RE"))
                    {
                        foreach (spodocumentos_iva iva in doc.spodocumentos_iva)
                        {
                            iva.diva_valoriva = Math.Round(((iva.diva_incidencia ?? decimal.Zero) * ((iva.diva_perciva ?? decimal.Zero) / 100)), 2);

                            if (iva.diva_codtaxa.ToUpper() == "ISE")
                            {
                                doc.cma_ivaisento += (iva.diva_valoriva ?? 0);
                            }
                            else if (iva.diva_codtaxa.ToUpper() == "RED")
                            {
                                doc.cma_ivareduzido += (iva.diva_valoriva ?? 0);
                            }
                            else if (iva.diva_codtaxa.ToUpper() == "INT")
                            {
                                doc.cma_ivaintermedio += (iva.diva_valoriva ?? 0);
                            }
                            else if (iva.diva_codtaxa.ToUpper() == "NOR")
                            {
                                doc.cma_ivanormal += (iva.diva_valoriva ?? 0);
                            }
                            else if (iva.diva_codtaxa.ToUpper() == "OUT")
                            {
                                doc.cma_ivaoutros += (iva.diva_valoriva ?? 0);
                            }
                        }
                    }
                }
                #endregion

                // Masters are returned in the order they were closed, ending with the last
                // document of the last company.
                return masterList;
            }
            finally
            {
                // Only a context opened by this method is disposed. Any error from Dispose is
                // swallowed, so it cannot replace the method's result or an exception already in
                // flight.
                if (createCtxInstance)
                {
                    try
                    {
                        ctx.Dispose();
                    }
                    catch
                    { }
                }
            }
        }
    }
}
