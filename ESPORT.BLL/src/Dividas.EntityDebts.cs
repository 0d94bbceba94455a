/*
 * Turns the flat debt rows returned by the spo_selectDividasEntidade stored procedure into a
 * display tree that is held in one flat list. Each node gets a fresh ListID and points to the node
 * above it through ParentID. GetEntityDebts runs the procedure once for one set of filters.
 * GetEntityDebtsWrapped calls it once, or once per id in a given list, then groups the rows first
 * under each organisation (ins_entid) and then under each individual (ins_indid). Under every
 * header it builds fee groups with their debt lines, rows for season exam fees and groups for rows
 * with no fee id, setting each node's text, billing flag, value and level.
 */
namespace ESPORT.BLL
{
    using ESPORT.DataModel;
    using ESPORT.Resources;
    using Shared.Utils.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ESPORT.Enums;

    public partial class Dividas
    {
        /// <summary>
        /// The organisation's debt rows up to _DebtsUntil, as spo_selectDividasEntidade returns them.
        /// </summary>
        public static IEnumerable<spo_selectDividasEntidade_Result> GetEntityDebts(ESDataModel ctx, bool? _Responsabilities, Guid _Ent_ID, DateTime? _ObtainmentDate, DateTime _DebtsUntil, string _CenterID, Guid? _ProjectID, Guid? _Ins_Id, bool _ConsiderarDocs, DateTime? _dataSimulacao)
        {
            // The procedure takes an output parameter for the amount owed, so a decimal
            // ObjectParameter named ValorTotalEmDivida is created to fill that slot; it stays
            // local to this method, so callers get only the rows.
            var total = new System.Data.Entity.Core.Objects.ObjectParameter("ValorTotalEmDivida", typeof(decimal));
            // Arguments go in the procedure's own order, with a fixed false in the ninth position
            // between _ConsiderarDocs and _dataSimulacao. The result is returned without being
            // materialised; the wrapped method below turns each call into a list with ToList
            // straight away, before it makes the next call.
            return ctx.spo_selectDividasEntidade(_Responsabilities, _Ent_ID, _ObtainmentDate, _DebtsUntil, _CenterID, _ProjectID, _Ins_Id, _ConsiderarDocs, false, _dataSimulacao, total);
        }

        /// <summary>
        /// Every node added here gets HierarchyLevel 0 (organisation or individual header), 1 (fee
        /// group that has children) or 2 (a debt line, a document, or a season exam row with no
        /// children). All organisation subtrees come first in the list, then all individual
        /// subtrees. Under one header the order is ordinary fee groups, season exam rows without
        /// ins_tipo, season exam rows with ins_tipo, then groups for rows with no fee id. Rows are
        /// expected to have non-null EMULTA, VALOREMDIVIDA and INICIODIVIDA, since these are read
        /// with .Value.
        /// </summary>
        public static List<Spo_selectDividasEntidade> GetEntityDebtsWrapped(ESDataModel ctx, bool? _Responsabilities, Guid _Ent_ID, DateTime? _ObtainmentDate, DateTime _DebtsUntil, string _CenterID = null, Guid? _ProjectID = null, Guid? inscid = null, bool _ConsiderarDocs = true, List<Guid> _lstIDs = null, DateTime? _dataSimulacao = null)
        {
            // Schedule lookups further down catch their own errors; anything else thrown, for
            // example by a stored procedure call, leaves through the catch at the end and reaches
            // the caller.
            try
            {
                // Nodes are appended in the order they are built, and that order is the order of
                // the returned list, with every parent placed before its children.
                List<Spo_selectDividasEntidade> rDividas = new List<Spo_selectDividasEntidade>();
                List<spo_selectDividasEntidade_Result> dividas = null;
                // When a list of ids is given, each id is used in turn as the Ins_Id filter and
                // the results are joined, so inscid itself is not used. A null list runs a single
                // query with _Ins_Id.
                if (_lstIDs != null)
                {
                    // A given list, even an empty one, starts the rows as an empty list, so an
                    // empty _lstIDs returns no rows and runs no query.
                    dividas = new List<spo_selectDividasEntidade_Result>();
                    foreach (Guid id in _lstIDs)
                    {
                        if (dividas == null)
                            dividas = new List<spo_selectDividasEntidade_Result>();
                        // Rows from all ids are appended in the order of _lstIDs, and nothing
                        // removes rows that more than one id returns.
                        dividas.AddRange(GetEntityDebts(ctx, _Responsabilities, _Ent_ID, _ObtainmentDate, _DebtsUntil, _CenterID, _ProjectID, id, _ConsiderarDocs, _dataSimulacao).ToList());
                    }
                }
                else
                    dividas = GetEntityDebts(ctx, _Responsabilities, _Ent_ID, _ObtainmentDate, _DebtsUntil, _CenterID, _ProjectID, inscid, _ConsiderarDocs, _dataSimulacao).ToList();

                // One header per distinct non-null ins_entid. Rows whose ins_entid is null are
                // handled only in the individuals part below, and a row with neither ins_entid nor
                // ins_indid gets no header and does not appear in the result.
                foreach (var Entidade in dividas.Select(p => p.ins_entid).Distinct().Where(p => p.HasValue))
                {
                    // This is a lazy query, so each loop below re-runs the filter over dividas
                    // when it enumerates it; dividas is not changed, so all of them see the same
                    // rows of this organisation.
                    var DividasEntidade = dividas.Where(p => p.ins_entid == Entidade);
                    // The header copies its data from the organisation's first row, which supplies
                    // ent_nome for the text; the header is marked for billing and sits at the top
                    // with no parent.
                    Spo_selectDividasEntidade EntidadeDivida = new Spo_selectDividasEntidade(DividasEntidade.FirstOrDefault());
                    EntidadeDivida.ParentID = null;
                    // PaiID is kept so every node built below for this organisation can point back
                    // to its header.
                    var PaiID = Guid.NewGuid();
                    EntidadeDivida.ListID = PaiID;
                    EntidadeDivida.DescriptionToPresent = EntidadeDivida.Data.ent_nome;
                    EntidadeDivida.BILL = true;
                    EntidadeDivida.HierarchyLevel = 0;
                    rDividas.Add(EntidadeDivida);

                    // This loop takes every row except exam fees billed per season. Those are
                    // handled by the two loops after this one, one with a null ins_tipo and one
                    // with a non-null ins_tipo.
                    foreach (var Taxa in DividasEntidade.Where(A => A.ins_txpid != null && !(A.tax_tipo == Tax_Tipo.Exame.ToString() && A.tax_unidmed == Tax_UnidMed.Epoca.ToString())).Select(p => p.ins_txpid).Distinct().ToList())
                    {
                        // result holds every row of this fee, earliest ACOBRAREM first and then
                        // earliest INICIODIVIDA. The first of these decides the group's text and
                        // whether it is a document, and the whole list becomes the group's
                        // children.
                        var result = DividasEntidade.Where(p => p.ins_txpid == Taxa).OrderBy(x => x.ACOBRAREM).ThenBy(x => x.INICIODIVIDA.Value).ToList();

                        // FirstOrDefault cannot give null here, because Taxa was taken from these
                        // same rows.
                        Spo_selectDividasEntidade TaxaDivida = new Spo_selectDividasEntidade(result.FirstOrDefault());
                        TaxaDivida.ParentID = PaiID;
                        var FilhoID = Guid.NewGuid();
                        TaxaDivida.ListID = FilhoID;
                        // With no document code the text is the fee text followed, in parentheses,
                        // by the Apartirde resource and the month and year of INICIODIVIDA. With a
                        // code it is a document reference: Documento, centre, a dot, three digits
                        // of company, type code and number. The company part prefixes "0000" and
                        // keeps the last three characters: ins_docempid 7 gives "00007" and so
                        // "007", 12345 gives "000012345" and so "345", and a null gives "000".
                        if (TaxaDivida.Data.ins_doccodtd == null)
                            TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao + " (" + Internal.Apartirde + " " + DateUtilities.MonthYear(TaxaDivida.Data.INICIODIVIDA) + ")";
                        else
                            TaxaDivida.DescriptionToPresent = Internal.Documento + " " + TaxaDivida.Data.ins_doccentro + "." + ("0000" + TaxaDivida.Data.ins_docempid).Substring(("0000" + TaxaDivida.Data.ins_docempid).Length - 3) + "-" + TaxaDivida.Data.ins_doccodtd + "-" + TaxaDivida.Data.ins_docnumero;
                        // BILL is set true first and is only replaced for document rows, so a
                        // level 1 group always keeps true.
                        TaxaDivida.BILL = true;

                        // A group with no document stays at level 1 and gets children; a document
                        // becomes a level 2 leaf directly under the header, carrying its own
                        // billing flag and value.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                            TaxaDivida.HierarchyLevel = 1;
                        else
                        {
                            // OBRIGATORIO is nullable, and comparing with true makes a null count
                            // as not billed.
                            TaxaDivida.BILL = (TaxaDivida.Data.OBRIGATORIO == true) ? true : false;
                            TaxaDivida.BillValue = TaxaDivida.Data.VALOREMDIVIDA.Value;
                            TaxaDivida.HierarchyLevel = 2;
                        }

                        // The group is added before its children so that every parent precedes the
                        // rows that point to it.
                        rDividas.Add(TaxaDivida);

                        // Children are built only for non-document groups; when the first row is a
                        // document, the other rows of that fee are not added at all.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                        {
                            foreach (var item in result)
                            {
                                // Each row of the fee becomes a level 2 line whose ParentID is the
                                // group's FilhoID.
                                Spo_selectDividasEntidade EntidadeInscritaFilho = new Spo_selectDividasEntidade(item);
                                EntidadeInscritaFilho.ParentID = FilhoID;
                                var NetoID = Guid.NewGuid();
                                EntidadeInscritaFilho.ListID = NetoID;

                                // The text is chosen in order: EMULTA first, then E13, then
                                // ins_tipo B with the Abatimento text, ins_tipo C with the
                                // Acrescimo text, a non-null ins_tsusid with the Suspensao text,
                                // and last the date-range and schedule forms.
                                if (EntidadeInscritaFilho.Data.EMULTA.Value)
                                    EntidadeInscritaFilho.DescriptionToPresent = Internal.Multade + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                else if (EntidadeInscritaFilho.Data.E13 == true)
                                    EntidadeInscritaFilho.DescriptionToPresent = Internal._13mesde + " " + EntidadeInscritaFilho.Data.tax_descricao;
                                else
                                {
                                    // ins_tipo is compared after ToUpper, so "b" matches as well
                                    // as "B". When tax_unidmed equals the name of Ano or Mes,
                                    // compared case-sensitively, the full short date is shown; any
                                    // other unit shows month and year only.
                                    if (EntidadeInscritaFilho.Data.ins_tipo != null && EntidadeInscritaFilho.Data.ins_tipo.ToUpper() == "B" && EntidadeInscritaFilho.Data.ins_doccodtd == null)
                                        if (Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed))
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Abatimento + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.ShortDate(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                        else
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Abatimento + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else if (EntidadeInscritaFilho.Data.ins_tipo != null && EntidadeInscritaFilho.Data.ins_tipo.ToUpper() == "C" && EntidadeInscritaFilho.Data.ins_doccodtd == null)
                                        if (Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed))
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Acrescimo + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.ShortDate(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                        else
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Acrescimo + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else if (EntidadeInscritaFilho.Data.ins_tsusid != null)
                                        if (Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed))
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Suspensao + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.ShortDate(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                        else
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Suspensao + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else
                                    {
                                        // Periodo is matched in any letter case, while Ano and Mes
                                        // must match exactly. Only with an end date is a range
                                        // written; without TERMINODIVIDA no text is set here and
                                        // the fallback below fills it in.
                                        if (EntidadeInscritaFilho.Data.tax_unidmed != null && (EntidadeInscritaFilho.Data.tax_unidmed.ToUpper() == Tax_UnidMed.Periodo.ToString().ToUpper() || Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed)))
                                        {
                                            if (EntidadeInscritaFilho.Data.TERMINODIVIDA != null)
                                            {
                                                // The start keeps its year only when the range
                                                // crosses into another year: a debt starting in year
                                                // N and ending in N+1 shows both dates in full,
                                                // while one inside a single year shows the start as
                                                // day and month, then Internal.a, then the end with
                                                // its year.
                                                if (EntidadeInscritaFilho.Data.INICIODIVIDA.Value.Year != EntidadeInscritaFilho.Data.TERMINODIVIDA.Value.Year)
                                                    EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA) + " " + Internal.a + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.TERMINODIVIDA);
                                                else
                                                    EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.DayMonth(EntidadeInscritaFilho.Data.INICIODIVIDA) + " " + Internal.a + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.TERMINODIVIDA);
                                            }
                                        }
                                        else
                                            if (!string.IsNullOrWhiteSpace(EntidadeInscritaFilho.Data.tax_unidut) && (EntidadeInscritaFilho.Data.tax_unidut.Equals(Tax_UnidUt.Hora.ToString()) || EntidadeInscritaFilho.Data.tax_unidut.Equals(Tax_UnidUt.Hour))
                                            )
                                        {
                                            // The text of hourly lines (tax_unidut matching Hora
                                            // by name or equal to Hour) comes from the schedule.
                                            // disposectx records whether the context was opened
                                            // here, so a context the caller passed in is never
                                            // disposed.
                                            bool disposectx = false;
                                            // With no caller context a new one is loaded with the
                                            // largest possible command timeout. After the query it
                                            // is disposed and ctx is set back to null, so the next
                                            // hourly line in this call opens a fresh one.
                                            if (ctx == null)
                                            {
                                                ctx = EFLoader.LoadInstance();
                                                ctx.Database.CommandTimeout = Int32.MaxValue;
                                                disposectx = true;
                                            }

                                            // Aux collects one schedule line per result, each
                                            // followed by Environment.NewLine.
                                            string Aux = "";
                                            string END = Environment.NewLine;

                                            try
                                            {
                                                // The schedule for this line's ins_id, unit and debt
                                                // range is made into a list before the context may
                                                // be disposed, since rows read after disposal could
                                                // not come from the database.
                                                var lst = ctx.spo_selectInscricaoHorario(EntidadeInscritaFilho.Data.ins_id, EntidadeInscritaFilho.Data.tax_unidut, EntidadeInscritaFilho.Data.INICIODIVIDA, EntidadeInscritaFilho.Data.TERMINODIVIDA).ToList();

                                                if (disposectx)
                                                    try
                                                    {
                                                        // Errors while disposing are ignored, and the rows
                                                        // already read stay usable.
                                                        ctx.Dispose();
                                                        ctx = null;
                                                    }
                                                    catch { }

                                                foreach (var item1 in lst)
                                                {
                                                    Aux += item1.DESCRICAO + END;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                            // A failed or empty lookup leaves Aux blank, so the
                                            // line keeps no text here and the fallback below
                                            // applies.
                                            if (!string.IsNullOrWhiteSpace(Aux))
                                            {
                                                // Only the last newline is cut: two schedule lines X
                                                // and Y become X, a newline, and Y, with nothing
                                                // after Y.
                                                if (Aux.EndsWith(END))
                                                    Aux = Aux.Substring(0, Aux.Length - END.Length);
                                                EntidadeInscritaFilho.DescriptionToPresent = Aux;
                                            }
                                        }
                                    }

                                    // Fallback text: fee text plus month and year of the start. It
                                    // covers Periodo, Ano or Mes lines with no end date, hourly
                                    // lines with no schedule, and every other unit.
                                    if (string.IsNullOrWhiteSpace(EntidadeInscritaFilho.DescriptionToPresent))
                                    {
                                        EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    }
                                }

                                // Each line gets its own billing flag, with a null OBRIGATORIO
                                // counted as not billed, and its own VALOREMDIVIDA as value.
                                EntidadeInscritaFilho.BILL = (EntidadeInscritaFilho.Data.OBRIGATORIO == true) ? true : false;
                                EntidadeInscritaFilho.BillValue = EntidadeInscritaFilho.Data.VALOREMDIVIDA.Value;
                                EntidadeInscritaFilho.HierarchyLevel = 2;
                                rDividas.Add(EntidadeInscritaFilho);
                            }
                        }
                    }

                    // Season exam fees (tax_tipo equal to Exame and tax_unidmed equal to Epoca,
                    // both compared exactly) with no ins_tipo give one leaf per fee id, not one
                    // per debt line.
                    foreach (var Taxa in DividasEntidade.Where(A => A.ins_txpid != null && A.tax_tipo == Tax_Tipo.Exame.ToString() && A.tax_unidmed == Tax_UnidMed.Epoca.ToString() && A.ins_tipo == null).Select(p => p.ins_txpid).Distinct().ToList())
                    {
                        // Among this fee's rows without ins_tipo, the earliest by charge date and
                        // then start date supplies the data; it cannot be null, since Taxa came
                        // from the same filter.
                        var result = DividasEntidade.Where(p => p.ins_txpid == Taxa && p.ins_tipo == null).OrderBy(x => x.ACOBRAREM).ThenBy(x => x.INICIODIVIDA.Value).ToList().FirstOrDefault();

                        Spo_selectDividasEntidade TaxaDivida = new Spo_selectDividasEntidade(result);
                        TaxaDivida.ParentID = PaiID;
                        var FilhoID = Guid.NewGuid();
                        TaxaDivida.ListID = FilhoID;
                        // Only the fee text is shown, with no date, and the row is not marked for
                        // billing.
                        TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao;
                        TaxaDivida.BILL = false;
                        // BillValue is the chosen row's VALOREMDIVIDA alone; the other rows of the
                        // same fee add nothing to it.
                        TaxaDivida.BillValue = TaxaDivida.Data.VALOREMDIVIDA.Value;
                        TaxaDivida.HierarchyLevel = 2;

                        // The node's Data fields are overwritten so it reads as a single
                        // undiscounted unit: quantity 1, no renewal, no unit or family discount,
                        // no fine, no E13 flag.
                        TaxaDivida.Data.QUANTIDADEDIVIDA = 1;
                        TaxaDivida.Data.PARARENOVAR = false;
                        TaxaDivida.Data.DESCONTOUNITARIO = 0;
                        TaxaDivida.Data.EMULTA = false;
                        TaxaDivida.Data.E13 = false;
                        TaxaDivida.Data.FIMINSCRICAO = false;
                        TaxaDivida.Data.UNITARIOCOMDESCONTO = 0;
                        TaxaDivida.Data.ins_descod = null;
                        TaxaDivida.Data.ins_desperc = null;
                        TaxaDivida.Data.ins_desfamcod = null;
                        TaxaDivida.Data.ins_desfamperc = null;
                        // DateTime.Today sets start, end and charge date to the current day with
                        // no time part, so these values depend on the day the method runs.
                        TaxaDivida.Data.INICIODIVIDA = DateTime.Today;
                        TaxaDivida.Data.TERMINODIVIDA = DateTime.Today;
                        TaxaDivida.Data.ACOBRAREM = DateTime.Today;

                        rDividas.Add(TaxaDivida);
                    }

                    // Season exam rows that have an ins_tipo are grouped by ins_id instead, one
                    // leaf per ins_id.
                    foreach (var Taxa in DividasEntidade.Where(A => A.ins_txpid != null && A.tax_tipo == Tax_Tipo.Exame.ToString() && A.tax_unidmed == Tax_UnidMed.Epoca.ToString() && A.ins_tipo != null).Select(p => p.ins_id).Distinct().ToList())
                    {
                        // The row is picked among all of the organisation's rows with this ins_id,
                        // whatever their fee type or ins_tipo, earliest ACOBRAREM first, then
                        // earliest INICIODIVIDA.
                        Spo_selectDividasEntidade TaxaDivida = new Spo_selectDividasEntidade(DividasEntidade.Where(p => p.ins_id == Taxa).OrderBy(x => x.ACOBRAREM).ThenBy(x => x.INICIODIVIDA.Value).ToList().FirstOrDefault());
                        TaxaDivida.ParentID = PaiID;
                        var FilhoID = Guid.NewGuid();
                        TaxaDivida.ListID = FilhoID;
                        // The plain fee text is the default, kept when none of the cases below
                        // applies.
                        TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao;

                        // The text reads EMULTA and E13 before the resets below set both to false;
                        // doing the resets first would turn every such row into one of the later
                        // forms.
                        if (TaxaDivida.Data.EMULTA.Value)
                            TaxaDivida.DescriptionToPresent = Internal.Multade + " " + TaxaDivida.Data.tax_descricao;
                        else if (TaxaDivida.Data.E13 == true)
                            TaxaDivida.DescriptionToPresent = Internal._13mesde + " " + TaxaDivida.Data.tax_descricao;
                        else
                        {
                            // ins_tipo is compared after ToUpper here too, but no date is added;
                            // only the suspension form appends month and year.
                            if (TaxaDivida.Data.ins_tipo != null && TaxaDivida.Data.ins_tipo.ToUpper() == "B" && TaxaDivida.Data.ins_doccodtd == null)
                                TaxaDivida.DescriptionToPresent = Internal.Abatimento + " " + TaxaDivida.Data.tax_descricao;
                            else if (TaxaDivida.Data.ins_tipo != null && TaxaDivida.Data.ins_tipo.ToUpper() == "C" && TaxaDivida.Data.ins_doccodtd == null)
                                TaxaDivida.DescriptionToPresent = Internal.Acrescimo + " " + TaxaDivida.Data.tax_descricao;
                            else if (TaxaDivida.Data.ins_tsusid != null)
                                TaxaDivida.DescriptionToPresent = Internal.Suspensao + " " + TaxaDivida.Data.tax_descricao + " " + DateUtilities.MonthYear(TaxaDivida.Data.INICIODIVIDA);
                        }

                        // Like the other season exam rows, this one is not marked for billing, and
                        // its value comes from the chosen row only.
                        TaxaDivida.BILL = false;
                        TaxaDivida.BillValue = TaxaDivida.Data.VALOREMDIVIDA.Value;
                        TaxaDivida.HierarchyLevel = 2;

                        // The same reset as for the rows without ins_tipo, dating the node today.
                        TaxaDivida.Data.QUANTIDADEDIVIDA = 1;
                        TaxaDivida.Data.PARARENOVAR = false;
                        TaxaDivida.Data.DESCONTOUNITARIO = 0;
                        TaxaDivida.Data.EMULTA = false;
                        TaxaDivida.Data.E13 = false;
                        TaxaDivida.Data.FIMINSCRICAO = false;
                        TaxaDivida.Data.UNITARIOCOMDESCONTO = 0;
                        TaxaDivida.Data.ins_descod = null;
                        TaxaDivida.Data.ins_desperc = null;
                        TaxaDivida.Data.ins_desfamcod = null;
                        TaxaDivida.Data.ins_desfamperc = null;
                        TaxaDivida.Data.INICIODIVIDA = DateTime.Today;
                        TaxaDivida.Data.TERMINODIVIDA = DateTime.Today;
                        TaxaDivida.Data.ACOBRAREM = DateTime.Today;

                        rDividas.Add(TaxaDivida);
                    }

                    // Rows with no fee id are grouped by ins_id. Season exam rows without a fee id
                    // land here too, because the exam split above applies only to rows with
                    // ins_txpid.
                    foreach (var Taxa in DividasEntidade.Where(A => A.ins_txpid == null).Select(p => p.ins_id).Distinct().ToList())
                    {
                        // This filter has no other condition, so every row of the ins_id becomes a
                        // child, including any that carry an ins_txpid and were also placed in a
                        // fee group above.
                        var result = DividasEntidade.Where(p => p.ins_id == Taxa).OrderBy(x => x.ACOBRAREM).ThenBy(x => x.INICIODIVIDA.Value).ToList();

                        Spo_selectDividasEntidade TaxaDivida = new Spo_selectDividasEntidade(result.FirstOrDefault());
                        TaxaDivida.ParentID = PaiID;
                        var FilhoID = Guid.NewGuid();
                        TaxaDivida.ListID = FilhoID;
                        // The same text rules as ordinary fee groups: start month with no
                        // document, the padded document reference with one.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                            TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao + " (" + Internal.Apartirde + " " + DateUtilities.MonthYear(TaxaDivida.Data.INICIODIVIDA) + ")";
                        else
                            TaxaDivida.DescriptionToPresent = Internal.Documento + " " + TaxaDivida.Data.ins_doccentro + "." + ("0000" + TaxaDivida.Data.ins_docempid).Substring(("0000" + TaxaDivida.Data.ins_docempid).Length - 3) + "-" + TaxaDivida.Data.ins_doccodtd + "-" + TaxaDivida.Data.ins_docnumero;
                        TaxaDivida.BILL = true;

                        // Level 1 with children without a document; a level 2 leaf with its own
                        // flag and value when there is one.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                            TaxaDivida.HierarchyLevel = 1;
                        else
                        {
                            TaxaDivida.BILL = (TaxaDivida.Data.OBRIGATORIO == true) ? true : false;
                            TaxaDivida.BillValue = TaxaDivida.Data.VALOREMDIVIDA.Value;
                            TaxaDivida.HierarchyLevel = 2;
                        }
                        // Added before its children, as with fee groups.
                        rDividas.Add(TaxaDivida);

                        // Only non-document groups get child lines.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                        {
                            foreach (var item in result)
                            {
                                Spo_selectDividasEntidade EntidadeInscritaFilho = new Spo_selectDividasEntidade(item);
                                EntidadeInscritaFilho.ParentID = FilhoID;
                                var NetoID = Guid.NewGuid();
                                EntidadeInscritaFilho.ListID = NetoID;

                                // Here the B, C and suspension forms always show month and year,
                                // whatever the unit, unlike the fee-group lines above that use the
                                // short date for Ano or Mes.
                                if (EntidadeInscritaFilho.Data.EMULTA.Value)
                                    EntidadeInscritaFilho.DescriptionToPresent = Internal.Multade + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                else if (EntidadeInscritaFilho.Data.E13 == true)
                                    EntidadeInscritaFilho.DescriptionToPresent = Internal._13mesde + " " + EntidadeInscritaFilho.Data.tax_descricao;
                                else
                                {
                                    if (EntidadeInscritaFilho.Data.ins_tipo != null && EntidadeInscritaFilho.Data.ins_tipo.ToUpper() == "B" && EntidadeInscritaFilho.Data.ins_doccodtd == null)
                                        EntidadeInscritaFilho.DescriptionToPresent = Internal.Abatimento + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else if (EntidadeInscritaFilho.Data.ins_tipo != null && EntidadeInscritaFilho.Data.ins_tipo.ToUpper() == "C" && EntidadeInscritaFilho.Data.ins_doccodtd == null)
                                        EntidadeInscritaFilho.DescriptionToPresent = Internal.Acrescimo + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else if (EntidadeInscritaFilho.Data.ins_tsusid != null)
                                        EntidadeInscritaFilho.DescriptionToPresent = Internal.Suspensao + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else
                                    {
                                        // The same range logic: Periodo in any case, Ano or Mes
                                        // exactly, and a range only when there is an end date.
                                        if (EntidadeInscritaFilho.Data.tax_unidmed != null && (EntidadeInscritaFilho.Data.tax_unidmed.ToUpper() == Tax_UnidMed.Periodo.ToString().ToUpper() || Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed)))
                                        {
                                            if (EntidadeInscritaFilho.Data.TERMINODIVIDA != null)
                                            {
                                                if (EntidadeInscritaFilho.Data.INICIODIVIDA.Value.Year != EntidadeInscritaFilho.Data.TERMINODIVIDA.Value.Year)
                                                    EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA) + " " + Internal.a + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.TERMINODIVIDA);
                                                else
                                                    EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.DayMonth(EntidadeInscritaFilho.Data.INICIODIVIDA) + " " + Internal.a + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.TERMINODIVIDA);
                                            }
                                        }
                                        else
                                        {
                                            // The same hourly schedule lookup as above, opening
                                            // and disposing its own context only when none was
                                            // passed in.
                                            if (!string.IsNullOrWhiteSpace(EntidadeInscritaFilho.Data.tax_unidut) && (EntidadeInscritaFilho.Data.tax_unidut.Equals(Tax_UnidUt.Hora.ToString()) || EntidadeInscritaFilho.Data.tax_unidut.Equals(Tax_UnidUt.Hour)))
                                            {
                                                bool disposectx = false;
                                                if (ctx == null)
                                                {
                                                    ctx = EFLoader.LoadInstance();
                                                    ctx.Database.CommandTimeout = Int32.MaxValue;
                                                    disposectx = true;
                                                }

                                                string Aux = "";
                                                string END = Environment.NewLine;

                                                try
                                                {
                                                    // Made into a list before any disposal, so the rows
                                                    // are read while the context is still open.
                                                    var lst = ctx.spo_selectInscricaoHorario(EntidadeInscritaFilho.Data.ins_id, EntidadeInscritaFilho.Data.tax_unidut, EntidadeInscritaFilho.Data.INICIODIVIDA, EntidadeInscritaFilho.Data.TERMINODIVIDA).ToList();

                                                    if (disposectx)
                                                        try
                                                        {
                                                            ctx.Dispose();
                                                            ctx = null;
                                                        }
                                                        catch { }

                                                    foreach (var item1 in lst)
                                                    {
                                                        Aux += item1.DESCRICAO + END;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                                // A blank result, from an empty schedule or a caught
                                                // error, leaves the text for the fallback below.
                                                if (!string.IsNullOrWhiteSpace(Aux))
                                                {
                                                    if (Aux.EndsWith(END))
                                                        Aux = Aux.Substring(0, Aux.Length - END.Length);
                                                    EntidadeInscritaFilho.DescriptionToPresent = Aux;
                                                }
                                            }
                                        }
                                    }

                                    // The same fallback of fee text plus start month and year.
                                    if (string.IsNullOrWhiteSpace(EntidadeInscritaFilho.DescriptionToPresent))
                                    {
                                        EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    }
                                }
                                // Billing flag from OBRIGATORIO, with null as false, and value
                                // from VALOREMDIVIDA.
                                EntidadeInscritaFilho.BILL = (EntidadeInscritaFilho.Data.OBRIGATORIO == true) ? true : false;
                                EntidadeInscritaFilho.BillValue = EntidadeInscritaFilho.Data.VALOREMDIVIDA.Value;
                                EntidadeInscritaFilho.HierarchyLevel = 2;
                                rDividas.Add(EntidadeInscritaFilho);
                            }
                        }
                    }
                }

                // One header per distinct non-null ins_indid, added after all organisation
                // subtrees. These loops filter the full dividas list, so a row with both an
                // ins_entid and an ins_indid is placed under both headers.
                foreach (var Individuo in dividas.Select(p => p.ins_indid).Distinct().Where(p => p.HasValue))
                {
                    // The individual's first row supplies ind_nome for the header and, below, the
                    // start date shown on every fee group of this individual.
                    Spo_selectDividasEntidade IndividuoDivida = new Spo_selectDividasEntidade(dividas.Where(p => p.ins_indid == Individuo).ToList().FirstOrDefault());
                    IndividuoDivida.ParentID = null;
                    var PaiID = Guid.NewGuid();
                    IndividuoDivida.ListID = PaiID;
                    IndividuoDivida.DescriptionToPresent = IndividuoDivida.Data.ind_nome;
                    IndividuoDivida.BILL = true;
                    IndividuoDivida.HierarchyLevel = 0;
                    rDividas.Add(IndividuoDivida);

                    // This is the same split as for organisations: all but season exams here,
                    // season exams in the two loops below.
                    foreach (var Taxa in dividas.Where(A => A.ins_indid == Individuo && A.ins_txpid != null && !(A.tax_tipo == Tax_Tipo.Exame.ToString() && A.tax_unidmed == Tax_UnidMed.Epoca.ToString())).Select(p => p.ins_txpid).Distinct().ToList())
                    {
                        // Each query also filters on ins_indid, since there is no pre-filtered set
                        // for individuals as there is for organisations.
                        var result = dividas.Where(p => p.ins_indid == Individuo && p.ins_txpid == Taxa).OrderBy(x => x.ACOBRAREM).ThenBy(x => x.INICIODIVIDA.Value).ToList();

                        Spo_selectDividasEntidade TaxaDivida = new Spo_selectDividasEntidade(result.FirstOrDefault());
                        TaxaDivida.ParentID = PaiID;
                        var FilhoID = Guid.NewGuid();
                        TaxaDivida.ListID = FilhoID;
                        // The date comes from the individual's header row, not from this group's
                        // first row, so all fee groups of one individual show the same start. Ano
                        // or Mes fees show it as a short date, other units as month and year.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                        {
                            if (Tax_UnidMed.Ano.ToString().Equals(TaxaDivida.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(TaxaDivida.Data.tax_unidmed))
                                TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao + " (" + Internal.Apartirde + " " + DateUtilities.ShortDate(IndividuoDivida.Data.INICIODIVIDA) + ")";
                            else
                                TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao + " (" + Internal.Apartirde + " " + DateUtilities.MonthYear(IndividuoDivida.Data.INICIODIVIDA) + ")";
                        }
                        else
                            TaxaDivida.DescriptionToPresent = Internal.Documento + " " + TaxaDivida.Data.ins_doccentro + "." + ("0000" + TaxaDivida.Data.ins_docempid).Substring(("0000" + TaxaDivida.Data.ins_docempid).Length - 3) + "-" + TaxaDivida.Data.ins_doccodtd + "-" + TaxaDivida.Data.ins_docnumero;
                        // BILL stays true for level 1 groups and is replaced only for documents.
                        TaxaDivida.BILL = true;

                        // Same split: level 1 with children, or a level 2 document leaf with flag
                        // and value.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                            TaxaDivida.HierarchyLevel = 1;
                        else
                        {
                            TaxaDivida.BILL = (TaxaDivida.Data.OBRIGATORIO == true) ? true : false;
                            TaxaDivida.BillValue = TaxaDivida.Data.VALOREMDIVIDA.Value;
                            TaxaDivida.HierarchyLevel = 2;
                        }
                        rDividas.Add(TaxaDivida);

                        // Child lines exist only for groups whose first row has no document.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                        {
                            foreach (var item in result)
                            {
                                Spo_selectDividasEntidade EntidadeInscritaFilho = new Spo_selectDividasEntidade(item);
                                EntidadeInscritaFilho.ParentID = FilhoID;
                                var NetoID = Guid.NewGuid();
                                EntidadeInscritaFilho.ListID = NetoID;

                                // Same order of cases as the organisation lines: EMULTA, E13, B,
                                // C, suspension, then range or schedule.
                                if (EntidadeInscritaFilho.Data.EMULTA.Value)
                                    EntidadeInscritaFilho.DescriptionToPresent = Internal.Multade + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                else if (EntidadeInscritaFilho.Data.E13 == true)
                                    EntidadeInscritaFilho.DescriptionToPresent = Internal._13mesde + " " + EntidadeInscritaFilho.Data.tax_descricao;
                                else
                                {
                                    // The B, C and suspension forms use the short date for Ano or
                                    // Mes units and month and year otherwise.
                                    if (EntidadeInscritaFilho.Data.ins_tipo != null && EntidadeInscritaFilho.Data.ins_tipo.ToUpper() == "B" && EntidadeInscritaFilho.Data.ins_doccodtd == null)
                                        if (Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed))
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Abatimento + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.ShortDate(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                        else
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Abatimento + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else if (EntidadeInscritaFilho.Data.ins_tipo != null && EntidadeInscritaFilho.Data.ins_tipo.ToUpper() == "C" && EntidadeInscritaFilho.Data.ins_doccodtd == null)
                                        if (Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed))
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Acrescimo + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.ShortDate(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                        else
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Acrescimo + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else if (EntidadeInscritaFilho.Data.ins_tsusid != null)
                                        if (Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed))
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Suspensao + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.ShortDate(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                        else
                                            EntidadeInscritaFilho.DescriptionToPresent = Internal.Suspensao + " " + EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    else
                                    {
                                        // A range is written only for Periodo, Ano or Mes units
                                        // with an end date.
                                        if (EntidadeInscritaFilho.Data.tax_unidmed != null && (EntidadeInscritaFilho.Data.tax_unidmed.ToUpper() == Tax_UnidMed.Periodo.ToString().ToUpper() || Tax_UnidMed.Ano.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed) || Tax_UnidMed.Mes.ToString().Equals(EntidadeInscritaFilho.Data.tax_unidmed)))
                                        {
                                            if (EntidadeInscritaFilho.Data.TERMINODIVIDA != null)
                                            {
                                                if (EntidadeInscritaFilho.Data.INICIODIVIDA.Value.Year != EntidadeInscritaFilho.Data.TERMINODIVIDA.Value.Year)
                                                    EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA) + " " + Internal.a + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.TERMINODIVIDA);
                                                else
                                                    EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.DayMonth(EntidadeInscritaFilho.Data.INICIODIVIDA) + " " + Internal.a + " " + DateUtilities.DayMonthYear(EntidadeInscritaFilho.Data.TERMINODIVIDA);
                                            }
                                        }
                                        else
                                            if (!string.IsNullOrWhiteSpace(EntidadeInscritaFilho.Data.tax_unidut) && (EntidadeInscritaFilho.Data.tax_unidut.Equals(Tax_UnidUt.Hora.ToString()) || EntidadeInscritaFilho.Data.tax_unidut.Equals(Tax_UnidUt.Hour))
                                        )
                                        {
                                            // A context is opened only when none was passed in,
                                            // and only that one is disposed after the lookup.
                                            bool disposectx = false;
                                            if (ctx == null)
                                            {
                                                ctx = EFLoader.LoadInstance();
                                                ctx.Database.CommandTimeout = Int32.MaxValue;
                                                disposectx = true;
                                            }

                                            string Aux = "";
                                            string END = Environment.NewLine;

                                            try
                                            {
                                                // Made into a list before any disposal, so the rows
                                                // are read while the context is open.
                                                var lst = ctx.spo_selectInscricaoHorario(EntidadeInscritaFilho.Data.ins_id, EntidadeInscritaFilho.Data.tax_unidut, EntidadeInscritaFilho.Data.INICIODIVIDA, EntidadeInscritaFilho.Data.TERMINODIVIDA).ToList();

                                                if (disposectx)
                                                    try
                                                    {
                                                        ctx.Dispose();
                                                        ctx = null;
                                                    }
                                                    catch { }

                                                foreach (var item1 in lst)
                                                {
                                                    Aux += item1.DESCRICAO + END;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                            // A blank result leaves the text for the fallback.
                                            if (!string.IsNullOrWhiteSpace(Aux))
                                            {
                                                if (Aux.EndsWith(END))
                                                    Aux = Aux.Substring(0, Aux.Length - END.Length);
                                                EntidadeInscritaFilho.DescriptionToPresent = Aux;
                                            }
                                        }
                                    }

                                    // Fallback text for lines that got none above.
                                    if (string.IsNullOrWhiteSpace(EntidadeInscritaFilho.DescriptionToPresent))
                                    {
                                        EntidadeInscritaFilho.DescriptionToPresent = EntidadeInscritaFilho.Data.tax_descricao + " " + DateUtilities.MonthYear(EntidadeInscritaFilho.Data.INICIODIVIDA);
                                    }
                                }
                                // Each line's own flag and value, with a null OBRIGATORIO counted
                                // as not billed.
                                EntidadeInscritaFilho.BILL = (EntidadeInscritaFilho.Data.OBRIGATORIO == true) ? true : false;
                                EntidadeInscritaFilho.BillValue = EntidadeInscritaFilho.Data.VALOREMDIVIDA.Value;
                                EntidadeInscritaFilho.HierarchyLevel = 2;
                                rDividas.Add(EntidadeInscritaFilho);
                            }
                        }
                    }

                    // Season exam fees of this individual with no ins_tipo: one unbilled leaf per
                    // fee id.
                    foreach (var Taxa in dividas.Where(A => A.ins_indid == Individuo && A.ins_txpid != null && A.tax_tipo == Tax_Tipo.Exame.ToString() && A.tax_unidmed == Tax_UnidMed.Epoca.ToString() && A.ins_tipo == null).Select(p => p.ins_txpid).Distinct().ToList())
                    {
                        // The earliest matching row supplies the data; it cannot be null, since
                        // Taxa comes from the same filter.
                        var result = dividas.Where(p => p.ins_indid == Individuo && p.ins_txpid == Taxa && p.ins_tipo == null).OrderBy(x => x.ACOBRAREM).ThenBy(x => x.INICIODIVIDA.Value).ToList().FirstOrDefault();

                        Spo_selectDividasEntidade TaxaDivida = new Spo_selectDividasEntidade(result);
                        TaxaDivida.ParentID = PaiID;
                        var FilhoID = Guid.NewGuid();
                        TaxaDivida.ListID = FilhoID;
                        // Plain fee text, not billed, value from the chosen row only.
                        TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao;
                        TaxaDivida.BILL = false;
                        TaxaDivida.BillValue = TaxaDivida.Data.VALOREMDIVIDA.Value;
                        TaxaDivida.HierarchyLevel = 2;

                        // Data reset to a single undiscounted unit dated today, as for
                        // organisations.
                        TaxaDivida.Data.QUANTIDADEDIVIDA = 1;
                        TaxaDivida.Data.PARARENOVAR = false;
                        TaxaDivida.Data.DESCONTOUNITARIO = 0;
                        TaxaDivida.Data.EMULTA = false;
                        TaxaDivida.Data.E13 = false;
                        TaxaDivida.Data.FIMINSCRICAO = false;
                        TaxaDivida.Data.UNITARIOCOMDESCONTO = 0;
                        TaxaDivida.Data.ins_descod = null;
                        TaxaDivida.Data.ins_desperc = null;
                        TaxaDivida.Data.ins_desfamcod = null;
                        TaxaDivida.Data.ins_desfamperc = null;
                        TaxaDivida.Data.INICIODIVIDA = DateTime.Today;
                        TaxaDivida.Data.TERMINODIVIDA = DateTime.Today;
                        TaxaDivida.Data.ACOBRAREM = DateTime.Today;

                        rDividas.Add(TaxaDivida);
                    }

                    // Season exam rows of this individual that have an ins_tipo, one leaf per
                    // ins_id.
                    foreach (var Taxa in dividas.Where(A => A.ins_indid == Individuo && A.ins_txpid != null && A.tax_tipo == Tax_Tipo.Exame.ToString() && A.tax_unidmed == Tax_UnidMed.Epoca.ToString() && A.ins_tipo != null).Select(p => p.ins_id).Distinct().ToList())
                    {
                        // Chosen among all of this individual's rows with the ins_id, whatever
                        // their fee type.
                        Spo_selectDividasEntidade TaxaDivida = new Spo_selectDividasEntidade(dividas.Where(p => p.ins_indid == Individuo && p.ins_id == Taxa).OrderBy(x => x.ACOBRAREM).ThenBy(x => x.INICIODIVIDA.Value).ToList().FirstOrDefault());
                        TaxaDivida.ParentID = PaiID;
                        var FilhoID = Guid.NewGuid();
                        TaxaDivida.ListID = FilhoID;
                        TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao;

                        // The text must be chosen before EMULTA and E13 are reset to false below.
                        if (TaxaDivida.Data.EMULTA.Value)
                            TaxaDivida.DescriptionToPresent = Internal.Multade + " " + TaxaDivida.Data.tax_descricao;
                        else if (TaxaDivida.Data.E13 == true)
                            TaxaDivida.DescriptionToPresent = Internal._13mesde + " " + TaxaDivida.Data.tax_descricao;
                        else
                        {
                            if (TaxaDivida.Data.ins_tipo != null && TaxaDivida.Data.ins_tipo.ToUpper() == "B" && TaxaDivida.Data.ins_doccodtd == null)
                                TaxaDivida.DescriptionToPresent = Internal.Abatimento + " " + TaxaDivida.Data.tax_descricao;
                            else if (TaxaDivida.Data.ins_tipo != null && TaxaDivida.Data.ins_tipo.ToUpper() == "C" && TaxaDivida.Data.ins_doccodtd == null)
                                TaxaDivida.DescriptionToPresent = Internal.Acrescimo + " " + TaxaDivida.Data.tax_descricao;
                            else if (TaxaDivida.Data.ins_tsusid != null)
                                TaxaDivida.DescriptionToPresent = Internal.Suspensao + " " + TaxaDivida.Data.tax_descricao + " " + DateUtilities.MonthYear(TaxaDivida.Data.INICIODIVIDA);
                        }

                        // Not billed; the value is that of the chosen row.
                        TaxaDivida.BILL = false;
                        TaxaDivida.BillValue = TaxaDivida.Data.VALOREMDIVIDA.Value;
                        TaxaDivida.HierarchyLevel = 2;

                        // Same reset, dating the node today.
                        TaxaDivida.Data.QUANTIDADEDIVIDA = 1;
                        TaxaDivida.Data.PARARENOVAR = false;
                        TaxaDivida.Data.DESCONTOUNITARIO = 0;
                        TaxaDivida.Data.EMULTA = false;
                        TaxaDivida.Data.E13 = false;
                        TaxaDivida.Data.FIMINSCRICAO = false;
                        TaxaDivida.Data.UNITARIOCOMDESCONTO = 0;
                        TaxaDivida.Data.ins_descod = null;
                        TaxaDivida.Data.ins_desperc = null;
                        TaxaDivida.Data.ins_desfamcod = null;
                        TaxaDivida.Data.ins_desfamperc = null;
                        TaxaDivida.Data.INICIODIVIDA = DateTime.Today;
                        TaxaDivida.Data.TERMINODIVIDA = DateTime.Today;
                        TaxaDivida.Data.ACOBRAREM = DateTime.Today;

                        rDividas.Add(TaxaDivida);
                    }


                    // Rows of this individual with no fee id, grouped by ins_id.
                    foreach (var Taxa in dividas.Where(A => A.ins_indid == Individuo && A.ins_txpid == null).Select(p => p.ins_id).Distinct().ToList())
                    {
                        // All of the individual's rows with this ins_id become children, including
                        // any with an ins_txpid.
                        var result = dividas.Where(p => p.ins_indid == Individuo && p.ins_id == Taxa).OrderBy(x => x.ACOBRAREM).ThenBy(x => x.INICIODIVIDA.Value).ToList();

                        Spo_selectDividasEntidade TaxaDivida = new Spo_selectDividasEntidade(result.FirstOrDefault());
                        TaxaDivida.ParentID = PaiID;
                        var FilhoID = Guid.NewGuid();
                        TaxaDivida.ListID = FilhoID;
                        // Group text uses this group's own first row for the month, unlike the
                        // individual's fee groups above.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                            TaxaDivida.DescriptionToPresent = TaxaDivida.Data.tax_descricao + " (" + Internal.Apartirde + " " + DateUtilities.MonthYear(TaxaDivida.Data.INICIODIVIDA) + ")";
                        else
                            TaxaDivida.DescriptionToPresent = Internal.Documento + " " + TaxaDivida.Data.ins_doccentro + "." + ("0000" + TaxaDivida.Data.ins_docempid).Substring(("0000" + TaxaDivida.Data.ins_docempid).Length - 3) + "-" + TaxaDivida.Data.ins_doccodtd + "-" + TaxaDivida.Data.ins_docnumero;
                        TaxaDivida.BILL = true;

                        // Level 1 with children without a document, or a level 2 leaf with flag
                        // and value.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                            TaxaDivida.HierarchyLevel = 1;
                        else
                        {
                            TaxaDivida.BILL = (TaxaDivida.Data.OBRIGATORIO == true) ? true : false;
                            TaxaDivida.BillValue = TaxaDivida.Data.VALOREMDIVIDA.Value;
                            TaxaDivida.HierarchyLevel = 2;
                        }
                        rDividas.Add(TaxaDivida);

                        // Child lines only for groups with no document.
                        if (TaxaDivida.Data.ins_doccodtd == null)
                        {
                            foreach (var item in result)
                            {
                                Spo_selectDividasEntidade IndividuoInscrito = new Spo_selectDividasEntidade(item);
                                IndividuoInscrito.ParentID = FilhoID;
                                var NetoID = Guid.NewGuid();
                                IndividuoInscrito.ListID = NetoID;

                                // These lines have no range or schedule forms: anything that is
                                // not EMULTA, E13, B, C or a suspension shows the fee text with
                                // month and year.
                                if (IndividuoInscrito.Data.EMULTA.Value)
                                    IndividuoInscrito.DescriptionToPresent = Internal.Multade + " " + IndividuoInscrito.Data.tax_descricao + " " + DateUtilities.MonthYear(IndividuoInscrito.Data.INICIODIVIDA);
                                else if (IndividuoInscrito.Data.E13 == true)
                                    IndividuoInscrito.DescriptionToPresent = Internal._13mesde + " " + IndividuoInscrito.Data.tax_descricao;
                                else
                                {
                                    if (IndividuoInscrito.Data.ins_tipo != null && IndividuoInscrito.Data.ins_tipo.ToUpper() == "B" && IndividuoInscrito.Data.ins_doccodtd == null)
                                        IndividuoInscrito.DescriptionToPresent = Internal.Abatimento + " " + IndividuoInscrito.Data.tax_descricao + " " + DateUtilities.MonthYear(IndividuoInscrito.Data.INICIODIVIDA);
                                    else if (IndividuoInscrito.Data.ins_tipo != null && IndividuoInscrito.Data.ins_tipo.ToUpper() == "C" && IndividuoInscrito.Data.ins_doccodtd == null)
                                        IndividuoInscrito.DescriptionToPresent = Internal.Acrescimo + " " + IndividuoInscrito.Data.tax_descricao + " " + DateUtilities.MonthYear(IndividuoInscrito.Data.INICIODIVIDA);
                                    else if (IndividuoInscrito.Data.ins_tsusid != null)
                                        IndividuoInscrito.DescriptionToPresent = Internal.Suspensao + " " + IndividuoInscrito.Data.tax_descricao + " " + DateUtilities.MonthYear(IndividuoInscrito.Data.INICIODIVIDA);
                                    else
                                        IndividuoInscrito.DescriptionToPresent = IndividuoInscrito.Data.tax_descricao + " " + DateUtilities.MonthYear(IndividuoInscrito.Data.INICIODIVIDA);
                                }
                                // Own billing flag, with null as false, own value, level 2.
                                IndividuoInscrito.BILL = (IndividuoInscrito.Data.OBRIGATORIO == true) ? true : false;
                                IndividuoInscrito.BillValue = IndividuoInscrito.Data.VALOREMDIVIDA.Value;
                                IndividuoInscrito.HierarchyLevel = 2;
                                rDividas.Add(IndividuoInscrito);
                            }
                        }
                    }
                }

                // The list is empty when no row carried an ins_entid or an ins_indid.
                return rDividas;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
