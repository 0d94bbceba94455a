/*
 * Builds a readable description for every detail line of the given documents and writes it into
 * cde_descricao on the entities in the list. Each detail is first resolved to its inscription.
 * Inscriptions with a document code get a document reference and a date. The others get the fee
 * description followed by a date range taken from the detail's justifications. When the debt list
 * is passed as a List<Spo_selectDividasIndividuo>, it is used to mark partial settlements and, for
 * monthly regular fees, to cut the range short and list the months charged later. If no DbContext
 * is given, one is created for the call and disposed at the end.
 */
using ESPORT.DataModel;
using ESPORT.Resources;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

namespace ESPORT.BLL
{
    public partial class Dividas
    {

        /// <summary>
        /// LstDividas is typed object and is only read when it is a
        /// List&lt;Spo_selectDividasIndividuo&gt;; any other value, null included, skips the
        /// debt-based additions. Every detail of every master gets its description overwritten,
        /// with an empty string when no inscription can be found.
        /// </summary>
        public static void ConstruirDescricoesNosDetalhesDosDocumentos(ESDataModel ctx, ref List<spodocumentos_master> LstDocumentos, object LstDividas)
        {
            // Se o DbContext veio nulo, é porque esta função foi chamada a partir da camada de WEB. La eles não tem o acesso ao data modelo directamente, necessitando deste método para construir as descrições.
            bool DbContextToDispose = false;
            // Records ownership: only a context created here is closed and disposed at the end,
            // while a context passed in by the caller stays open.
            if (ctx == null)
            {
                ctx = DataModel.EFLoader.LoadInstance();
                // Commands on this locally created context get no practical timeout; a context
                // passed in keeps its own setting.
                ctx.Database.CommandTimeout = int.MaxValue;
                DbContextToDispose = true;
            }

            foreach (var oMasterDoc in LstDocumentos)
            {
                foreach (var oDet in oMasterDoc.spodocumentos_detalhe)
                {
                    string cde_descricao = "";
                    var InscricaoEmUso = oDet.spoinscricoes;
                    // When the navigation property is not loaded, the inscription is queried by
                    // cde_insid; if that also finds nothing, the detail keeps the empty
                    // description.
                    if (InscricaoEmUso == null)
                    {
                        InscricaoEmUso = ctx.spoinscricoes.FirstOrDefault(i => i.ins_id == oDet.cde_insid);
                    }

                    if (InscricaoEmUso != null)
                    {
                        // Inscriptions with a document code are described as a document reference
                        // plus a start date; inscriptions without one are described from their fee
                        // in the else branch.
                        if (InscricaoEmUso.ins_doccodtd != null)
                        {
                            // A missing ins_docempid defaults to company 1, and the explicit cast
                            // requires ins_docnumero to hold a value here.
                            cde_descricao = Internal.Documento + " " + Documentos.GetDocID(InscricaoEmUso.ins_doccentro, InscricaoEmUso.ins_docempid ?? 1, InscricaoEmUso.ins_doccodtd, (int)InscricaoEmUso.ins_docnumero, "-");

                            // Min picks the earliest justification start, so a line covering
                            // several periods shows only its first start date.
                            cde_descricao += " " + Internal.de + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio));
                            //As faturas de E13 são criadas com doc centro a 'E' e coddoc a 'FA', vamos alterar a descrição para que o centro do provento permita dizer de que primavera são estas faturas.
                            if (InscricaoEmUso.ins_doccodtd.StartsWith("FA", StringComparison.InvariantCultureIgnoreCase) && !InscricaoEmUso.ins_doccodtd.Equals("FAC", StringComparison.InvariantCultureIgnoreCase) ||
                                InscricaoEmUso.ins_doccodtd.StartsWith("NC", StringComparison.InvariantCultureIgnoreCase) && !InscricaoEmUso.ins_doccodtd.Equals("NC", StringComparison.InvariantCultureIgnoreCase) ||
                                InscricaoEmUso.ins_doccodtd.StartsWith("ND", StringComparison.InvariantCultureIgnoreCase) && !InscricaoEmUso.ins_doccodtd.Equals("ND", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Reached for codes starting with FA other than exactly FAC, or
                                // starting with NC or ND other than exactly NC or ND. Because &&
                                // binds tighter than ||, each prefix test is paired with its own
                                // exclusion: FAE or NCE pass, FAC and NC do not. The same company
                                // default of 1 is used for the lookup.
                                int AuxEmpId = InscricaoEmUso.ins_docempid ?? 1;

                                // Finds the master document with this inscription's company,
                                // centre, type and number, using 0 when the number is absent. Only
                                // when that document exists and has a non-blank cma_oldnum is the
                                // description rebuilt around the old number; otherwise the
                                // generated ID stays.
                                spodocumentos_master DocOriginalaOAnular = ctx.spodocumentos_master.FirstOrDefault(m => m.cma_empid == AuxEmpId && m.cma_centro == InscricaoEmUso.ins_doccentro && m.cma_codtd == InscricaoEmUso.ins_doccodtd && m.cma_numero == (InscricaoEmUso.ins_docnumero ?? 0));

                                if (DocOriginalaOAnular != null && !string.IsNullOrWhiteSpace(DocOriginalaOAnular.cma_oldnum))
                                {
                                    // Incluir o numero do documento original nas notas de Anulação.
                                    cde_descricao = Internal.Documento + " " + DocOriginalaOAnular.cma_oldnum;

                                    cde_descricao += " " + Internal.de + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio));
                                }
                            }
                            // Adicionar a informação de liquidação parcial se necessário.
                            if (LstDividas is List<Spo_selectDividasIndividuo>)
                            {
                                // Only the first BILL debt at hierarchy level 2 for this
                                // inscription is checked, and its Parcial flag adds the
                                // partial-settlement suffix. The suffix is appended after any
                                // old-number rebuild, so it appears with either description.
                                var oDivida = (LstDividas as List<Spo_selectDividasIndividuo>).Where(i => i.Data.ins_id == InscricaoEmUso.ins_id && i.BILL && i.HierarchyLevel == 2).FirstOrDefault();
                                if (oDivida != null && oDivida.Parcial)
                                {
                                    cde_descricao = cde_descricao + " (" + ESPORT.Resources.Internal.LiqParcial + ")";
                                }
                            }
                        }
                        else
                        {


                            if (InscricaoEmUso.spotaxas == null)
                            {
                                // When the fee navigation is not loaded, the inscription is
                                // fetched again by cde_insid; the lines below expect spotaxas to
                                // be reachable from that entity.
                                InscricaoEmUso = ctx.spoinscricoes.FirstOrDefault(i => i.ins_id == oDet.cde_insid);
                            }
                            cde_descricao = InscricaoEmUso.spotaxas.tax_descricao;
                            // Regular fees (compared case-insensitively) on inscriptions with a
                            // blank ins_tipo take the path below. Other fees fall through to the
                            // common formatting after this block.
                            if (InscricaoEmUso.spotaxas.tax_tipo
									.ToUpper() == "Regular".ToUpper()
                                &&
                                string.IsNullOrWhiteSpace(InscricaoEmUso.ins_tipo)) // Tirar o valor dos subsidios
                            {
                                // For non-E13 lines this path writes the description itself and
                                // then continues to the next detail. So neither the E13 prefix nor
                                // the partial-settlement suffix further down is ever applied to
                                // these lines.
                                if (!(oDet.cde_E13 ?? false))
                                {
                                    // Fees not measured in months get a four-way date range: a
                                    // single date, a span inside one month, a span inside one
                                    // year, or a span across years.
                                    if (InscricaoEmUso.spotaxas.tax_unidmed.ToUpper() != ESPORT.Enums.Tax_UnidMed.Meses.ToString().ToUpper())
                                    {
                                        // Tirar o valor dos subsidios se for um pagamento não de mensalidade
                                        if (oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio) == oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino))
                                        {
                                            cde_descricao = cde_descricao + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio));
                                        }
                                        else if (DateUtilities.MonthAndYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) == DateUtilities.MonthAndYear(oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino)))
                                        {
                                            // Inside one month only the start day number is
                                            // printed, since the month and year come with the end
                                            // date; for example, 3 to 17 of the same month gives
                                            // "de 3 a" followed by the full end date.
                                            cde_descricao = cde_descricao + " " + ESPORT.Resources.Internal.de + " " + oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio).Value.Day + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino));;
                                        }
                                        else if (oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio).Value.Year == oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino).Value.Year)
                                        {
                                            // Same year but different months: the start shows day
                                            // and month, and only the end carries the year.
                                            cde_descricao = cde_descricao + " " + Internal.de + " " + DateUtilities.DayMonth(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino));
                                        }
                                        else
                                        {
                                            cde_descricao = cde_descricao + " " + Internal.de + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino));
                                        }
                                    }
                                    else
                                    {
                                        // Caso tenhamos o objecto lstDividas construir as descrições do meses não acobrar.
                                        string NaoAcobrarTotalDescr = "";
                                        // Holds the end of the last period charged within its own
                                        // month. Months deferred to a later charge never move it
                                        // forward, so the printed end date stops before them.
                                        DateTime? UltimaDataDeJustApresentadaNoDetalhe = null;
                                        if (LstDividas is List<Spo_selectDividasIndividuo>)
                                        {
                                            // Candidate debts for this inscription and ins_tipo,
                                            // ordered by start, so they can be paired by position
                                            // with the justifications sorted the same way below.
                                            var LstDividasEmAnalise = (LstDividas as List<Spo_selectDividasIndividuo>).Where(i => i.Data.ins_id == InscricaoEmUso.ins_id && i.Data.ins_tipo == InscricaoEmUso.ins_tipo && i.HierarchyLevel == 2 && i.BILL).OrderBy(p => p.Data.INICIODIVIDA).ToList();
                                            int JustIndex = 0;
                                            foreach (var oJust in oDet.spodocumentos_justificacao.OrderBy(j => j.jus_dtinicio).ToList())
                                            {
                                                Spo_selectDividasIndividuo oDivida = null;
                                                // Pairing by position is used only when both lists
                                                // have the same count and the debt at the current
                                                // index starts on the justification's start date.
                                                // Otherwise the whole list is searched by
                                                // inscription, start date and ins_tipo, without the
                                                // BILL and level filters. With three justifications
                                                // and three matching debts, pairing goes index by
                                                // index; with only two debts, every justification
                                                // falls back to the search.
                                                if (LstDividasEmAnalise.Count == oDet.spodocumentos_justificacao.Count && LstDividasEmAnalise[JustIndex] != null && LstDividasEmAnalise[JustIndex].Data.INICIODIVIDA == oJust.jus_dtinicio)
                                                {
                                                    oDivida = LstDividasEmAnalise[JustIndex];
                                                }
                                                else
                                                {
                                                    oDivida = (LstDividas as List<Spo_selectDividasIndividuo>).Where(i => i.Data.ins_id == InscricaoEmUso.ins_id && i.Data.INICIODIVIDA == oJust.jus_dtinicio && i.Data.ins_tipo == InscricaoEmUso.ins_tipo).FirstOrDefault();
                                                }

                                                if (oDivida != null)
                                                {
                                                    // ACOBRAREM defaults to INICIODIVIDA, so a debt
                                                    // counts as charged later only when ACOBRAREM holds
                                                    // a different date.
                                                    if ((oDivida.Data.ACOBRAREM ?? oDivida.Data.INICIODIVIDA.Value) != oDivida.Data.INICIODIVIDA.Value)
                                                    {
                                                        // A cobrar posteriormente.
                                                        string StrAux = oDivida.Data.DESCRICAOPOSTERIORES;
                                                        if (StrAux != null)
                                                        {
                                                            // #%mespost# becomes the quantity as a percentage
                                                            // followed by the month and year: QUANTIDADEDIVIDA
                                                            // 0.5 gives 50, formatted "50", then "50% de" and
                                                            // the month. #mespost# becomes only the month and
                                                            // year.
                                                            StrAux = StrAux.Replace("#%mespost#", ((oDivida.Data.QUANTIDADEDIVIDA ?? 0) * 100).ToString("#.##") + "% " + ESPORT.Resources.Internal.de + " " + DateUtilities.MonthYear(oDivida.Data.INICIODIVIDA));
                                                            StrAux = StrAux.Replace("#mespost#", DateUtilities.MonthYear(oDivida.Data.INICIODIVIDA));

                                                            // Texts for deferred months are collected in
                                                            // justification order and joined with ", "; a null
                                                            // template adds nothing.
                                                            if (string.IsNullOrWhiteSpace(NaoAcobrarTotalDescr))
                                                            {
                                                                NaoAcobrarTotalDescr = StrAux;
                                                            }
                                                            else
                                                            {
                                                                NaoAcobrarTotalDescr = NaoAcobrarTotalDescr + ", " + StrAux;
                                                            }
                                                        }
                                                    }
                                                    else if (UltimaDataDeJustApresentadaNoDetalhe == null || (oDivida.Data.TERMINODIVIDA ?? oDivida.Data.INICIODIVIDA.Value) > UltimaDataDeJustApresentadaNoDetalhe)
                                                    {
                                                        // A cobrar durante o mês.
                                                        if (!"Q".Equals(oDivida.Data.ins_tipo, StringComparison.OrdinalIgnoreCase))
                                                        {
                                                            // The last shown date only moves forward, using
                                                            // TERMINODIVIDA or, when that is absent,
                                                            // INICIODIVIDA. Debts with ins_tipo Q do not move
                                                            // it.
                                                            UltimaDataDeJustApresentadaNoDetalhe = (oDivida.Data.TERMINODIVIDA ?? oDivida.Data.INICIODIVIDA.Value);
                                                        }
                                                    }
                                                }
                                                JustIndex++;
                                            }
                                        }

                                        if (UltimaDataDeJustApresentadaNoDetalhe == null)
                                        {
                                            // When no debt moved it forward (no list, no matches,
                                            // or all months deferred), the range ends at the
                                            // latest justification end date, as in the non-monthly
                                            // path.
                                            UltimaDataDeJustApresentadaNoDetalhe = oDet.spodocumentos_justificacao.Max(j => j.jus_dttermino);
                                        }

                                        // Unlike the non-monthly path there is no single-date case
                                        // here. The range is always printed from start to end, in
                                        // month, year or full form, depending on how the start
                                        // compares with the computed end.
                                        if (DateUtilities.MonthAndYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) == DateUtilities.MonthAndYear(UltimaDataDeJustApresentadaNoDetalhe))
                                        {
                                            cde_descricao = cde_descricao + " " + Internal.de + " " + oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio).Value.Day + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(UltimaDataDeJustApresentadaNoDetalhe);
                                        }
                                        else if (oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio).Value.Year == UltimaDataDeJustApresentadaNoDetalhe.Value.Year)
                                        {
                                            cde_descricao = cde_descricao + " " + Internal.de + " " + DateUtilities.DayMonth(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(UltimaDataDeJustApresentadaNoDetalhe);
                                        }
                                        else
                                        {
                                            cde_descricao = cde_descricao + " " + Internal.de + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(UltimaDataDeJustApresentadaNoDetalhe);
                                        }

                                        if (!string.IsNullOrWhiteSpace(NaoAcobrarTotalDescr))
                                        {
                                            // Deferred months follow the range after a comma: for
                                            // example, a range covering January and February, then
                                            // the text built for a March charged later.
                                            cde_descricao = cde_descricao + ", " + NaoAcobrarTotalDescr;
                                        }
                                    }
                                    oDet.cde_descricao = cde_descricao;
                                    continue;
                                }
                            }

                            if (oDet.cde_E13 ?? false)
                            {
                                // E13 lines get the 13th-month prefix in front of the fee
                                // description and no date range.
                                cde_descricao = Internal._13mesde + " " + cde_descricao;
                            }
                            else if (oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio) == oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino))
                            {

                                // A detail whose earliest start equals its latest end shows just
                                // that one date.
                                cde_descricao = cde_descricao + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio));
                            }
                            else if (DateUtilities.MonthAndYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) == DateUtilities.MonthAndYear(oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino)))
                            {
                                cde_descricao = cde_descricao + " " + Internal.de + " " + oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio).Value.Day + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino));
                            }
                            else if (oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio).Value.Year == oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino).Value.Year)
                            {
                                cde_descricao = cde_descricao + " " + Internal.de + " " + DateUtilities.DayMonth(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino));
                            }
                            else
                            {
                                cde_descricao = cde_descricao + " " + Internal.de + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Min(J => J.jus_dtinicio)) + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(oDet.spodocumentos_justificacao.Max(J => J.jus_dttermino));
                            }

                            // Adicionar a informação de liquidação parcial se necessário.
                            if (!(oDet.cde_E13 ?? false) && LstDividas is List<Spo_selectDividasIndividuo>)
                            {
                                // Applies only to non-E13 lines and, as in the document branch,
                                // checks only the first level-2 BILL debt of the inscription.
                                var oDivida = (LstDividas as List<Spo_selectDividasIndividuo>).Where(i => i.Data.ins_id == InscricaoEmUso.ins_id && i.BILL && i.HierarchyLevel == 2).FirstOrDefault();
                                if (oDivida != null && oDivida.Parcial)
                                {
                                    cde_descricao = cde_descricao + " (" + ESPORT.Resources.Internal.LiqParcial + ")";
                                }
                            }
                        }
                    }

                    // Also reached with an empty string when no inscription was found, which
                    // clears any earlier description.
                    oDet.cde_descricao = cde_descricao;
                }
            }

            if (DbContextToDispose)
            {
                // Only a context opened by this method is closed and disposed. Setting ctx to null
                // affects only the local parameter, since it is not passed by ref.
                ctx.Database.Connection.Close();
                ctx.Dispose();
                ctx = null;
            }
        }

	}
}
