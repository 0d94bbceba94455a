/*
 * Turns a person's debt rows from the spo_selectDividasIndividuo procedure into a flat list of
 * tree nodes for a payment screen. Each node points to its parent through ParentID and ListID. The
 * public overloads pass their filters to GetIndividualDebtsWrapping, which calls
 * GetIndividualDebts once, or once per enrollment id. It then groups the rows by person, tax,
 * enrollment and document, and gives each node a label, a billing flag, a value and a level. Nodes
 * are added in display order: person, then each tax header with its period rows, then metre-based
 * taxes, manual invoices and documents. CheckQuantityDiscount runs last, over the finished list.
 */
using Shared.Utils.Utilities;
using ESPORT.DataModel;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLL
{

	public partial class Dividas
	{
		/// <summary>
		/// The person's debts as a tree for a payment screen; see GetIndividualDebtsWrapping.
		/// </summary>
		public static List<Spo_selectDividasIndividuo> GetIndividualDebtsWrapped(ESDataModel ctx, bool? informerDetails, Guid individualID, DateTime? obtainmentDate, DateTime debtsUntil, string centerID = null, Guid? projectID = null, Guid? enrollmentID = null, bool considerarDocs = true, DateTime? dataSimulacao = null, List<Guid> insIds = null)
		{
			// Straight delegation with every filter unchanged; when insIds is not null it takes
			// over from enrollmentID.
			return GetIndividualDebtsWrapping(ctx, informerDetails, individualID, obtainmentDate, debtsUntil, centerID, projectID, enrollmentID, considerarDocs, dataSimulacao, insIds);
		}

		/// <summary>
		/// Overload for one enrollment: center, project and simulation date stay null, and
		/// documents are always considered.
		/// </summary>
		public static List<Spo_selectDividasIndividuo> GetIndividualDebtsWrapped(ESDataModel ctx, bool? informerDetails, Guid individualID, DateTime? obtainmentDate, DateTime debtsUntil, Guid? inscid)
		{
			return GetIndividualDebtsWrapping(ctx, informerDetails, individualID, obtainmentDate, debtsUntil, null, null, inscid, true, null, null);
		}

		/// <summary>
		/// The person's debt rows up to _DebtsUntil, as spo_selectDividasIndividuo returns them.
		/// </summary>
		public static IEnumerable<spo_selectDividasIndividuo_Result> GetIndividualDebts(ESDataModel ctx, bool? _Responsabilities, Guid _Ind_ID, DateTime? _ObtainmentDate, DateTime _DebtsUntil, string _CenterID, Guid? _ProjectID, Guid? _Ins_Id, bool _ConsiderarDocs, DateTime? _DataSimulacao)
		{
			// The procedure signature needs this output parameter. The total it receives is not
			// read here, and Entity Framework only fills it once the returned rows have been read.
			var total = new System.Data.Entity.Core.Objects.ObjectParameter("ValorTotalEmDivida", typeof(decimal));
			// Returns the procedure's lazy result set; the callers here turn it into a list, so it
			// is read exactly once.
			return ctx.spo_selectDividasIndividuo(_Responsabilities, _Ind_ID, _ObtainmentDate, _DebtsUntil, _CenterID, _ProjectID, _Ins_Id, _ConsiderarDocs, false, _DataSimulacao, null, total);
		}

		/// <summary>
		/// Worker behind both overloads; ctx is used for the procedure calls, so it must not be
		/// null when they run.
		/// </summary>
		private static List<Spo_selectDividasIndividuo> GetIndividualDebtsWrapping(ESDataModel ctx, bool? _Responsabilities, Guid _Ind_ID, DateTime? _ObtainmentDate, DateTime _DebtsUntil, string _CenterID, Guid? _ProjectID, Guid? _Ins_Id, bool _ConsiderarDocs, DateTime? _DataSimulacao, List<Guid> _InsIds)
		{
			try
			{
				// Flat node list in display order; a node's ParentID holds its parent's ListID,
				// and person nodes have ParentID null.
				var results = new List<Spo_selectDividasIndividuo>();

				List<spo_selectDividasIndividuo_Result> debts = new List<spo_selectDividasIndividuo_Result>();

				// With a list of enrollment ids, the procedure runs once per id and all rows are
				// concatenated, and _Ins_Id is ignored. An empty list gives no rows and so an
				// empty result. Without a list, one call uses _Ins_Id.
				if (_InsIds != null)
				{
					foreach (var InsId in _InsIds)
					{
						if (debts == null)
							debts = new List<spo_selectDividasIndividuo_Result>();

						debts.AddRange(GetIndividualDebts(ctx, _Responsabilities, _Ind_ID, _ObtainmentDate, _DebtsUntil, _CenterID, _ProjectID, InsId, _ConsiderarDocs, _DataSimulacao).ToList());
					}
				}
				else
					debts = GetIndividualDebts(ctx, _Responsabilities, _Ind_ID, _ObtainmentDate, _DebtsUntil, _CenterID, _ProjectID, _Ins_Id, _ConsiderarDocs, _DataSimulacao).ToList();

				// *************************************   B I L L   ********************************************//
				foreach (var Individuo in debts.Select(p => p.ins_indid).Distinct())
				{
					// One pass per distinct person in the rows; d is a deferred query that is
					// filtered again each time it is enumerated below.
					var d = debts.Where(p => p.ins_indid == Individuo.Value);

					// ADD Bill node
					var ind = new Spo_selectDividasIndividuo(d.FirstOrDefault());
					// Person node at level 0, always billed, labelled with the person's name, with
					// pro_tipo cleared; its data comes from the person's first row.
					ind.ParentID = null;
					// ListIDs are new Guids on every call, so node ids differ between calls; the
					// children below use indID as their ParentID.
					var indID = Guid.NewGuid();

					ind.Data.pro_tipo = null;
					ind.ListID = indID;
					ind.DescriptionToPresent = ind.Data.ind_nome;
					ind.BILL = true;
					ind.HierarchyLevel = 0;
					results.Add(ind);

					// ADD TAXES that have continuous referencing
					foreach (var Taxa in d.Where(A => A.ins_txpid != null && !(A.tax_tipo == Tax_Tipo.G.ToString() && A.tax_unidmed == Tax_UnidMed.Metros.ToString())).Select(p => p.ins_txpid).Distinct())
					{
						// Rows of one tax (excluding type G measured in metres) are sorted by
						// charge date, or by debt start when the charge date is missing, and then
						// by debt start. For example, a row with no charge date that starts in
						// March comes after a row charged in February. The first row becomes the
						// header and is listed again as a child below.
						var dc = d.Where(p => p.ins_txpid == Taxa).OrderBy(x => x.ACOBRAREM ?? x.INICIODIVIDA.Value).ThenBy(x => x.INICIODIVIDA.Value).ToList();

						var taxHeader = new Spo_selectDividasIndividuo(dc.FirstOrDefault()); // There should always be a node for taxes
						taxHeader.ParentID = indID;
						var taxID = Guid.NewGuid();
						taxHeader.ListID = taxID;

						// Without a document code, the header is the tax description plus "from"
						// and the first debt's start: a short date for meal units, month/year
						// otherwise. With a code it shows the document reference, where the
						// company part is prefixed with four zeros and cut to its last three
						// characters, so 7 gives 007 and 1234 gives 234.
						if (taxHeader.Data.ins_doccodtd == null)
						{
							if (Tax_UnidMed.Refeicoes.ToString().Equals(taxHeader.Data.tax_unidmed) || Tax_UnidMed.RefeicoesDef.ToString().Equals(taxHeader.Data.tax_unidmed))
								taxHeader.DescriptionToPresent = taxHeader.Data.tax_descricao + " (" + ESPORT.Resources.Internal.Apartirde + " " + DateUtilities.ShortDate(taxHeader.Data.INICIODIVIDA) + ")";
							else taxHeader.DescriptionToPresent = taxHeader.Data.tax_descricao + " (" + ESPORT.Resources.Internal.Apartirde + " " + DateUtilities.MonthYear(taxHeader.Data.INICIODIVIDA) + ")";
						}
						else taxHeader.DescriptionToPresent = ESPORT.Resources.Internal.Documento + " " + taxHeader.Data.ins_doccentro + "." + ("0000" + taxHeader.Data.ins_docempid).Substring(("0000" + taxHeader.Data.ins_docempid).Length - 3) + "-" + taxHeader.Data.ins_doccodtd + "-" + taxHeader.Data.ins_docnumero;

						taxHeader.BILL = true;
						// Tax headers sit at level 1 and are always billed. A header that is a
						// document sits at level 2, is billed only when OBRIGATORIO is true and
						// carries the debt value, which must not be null.
						if (taxHeader.Data.ins_doccodtd == null)
						{
							taxHeader.HierarchyLevel = 1;
						}
						else
						{
							taxHeader.BILL = taxHeader.Data.OBRIGATORIO ?? false;
							taxHeader.BillValue = taxHeader.Data.VALOREMDIVIDA.Value;

							// HierarchyLevel 2 for documents
							taxHeader.HierarchyLevel = 2;
						}
						results.Add(taxHeader);

						// Period rows are listed only under non-document headers; a document
						// header has no children.
						if (taxHeader.Data.ins_doccodtd == null)
						{
							foreach (var dt in dc)
							{
								// ADD Summary of tax that belongs to previous node
								var taxSummary = new Spo_selectDividasIndividuo(dt);
								taxSummary.ParentID = taxID;
								var taxsummaryID = Guid.NewGuid();
								taxSummary.ListID = taxsummaryID;

								// Labels go by precedence: fine, then 13th month, then ins_tipo B
								// (Abatimento) or C (Acrescimo) when not a document, then
								// suspension, else the plain period label. EMULTA must have a
								// value because .Value is read.
								if (taxSummary.Data.EMULTA.Value) taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Multade + " " + taxSummary.Data.tax_descricao + " " + DateUtilities.MonthYear(taxSummary.Data.INICIODIVIDA);
								else if (taxSummary.Data.E13.HasValue && taxSummary.Data.E13 == true) taxSummary.DescriptionToPresent = ESPORT.Resources.Internal._13mesde + " " + taxSummary.Data.tax_descricao;
								else if (taxSummary.Data.ins_tipo != null && taxSummary.Data.ins_tipo.ToUpper() == "B" && taxSummary.Data.ins_doccodtd == null)
								{
									if (Tax_UnidMed.Refeicoes.ToString().Equals(taxSummary.Data.tax_unidmed) || Tax_UnidMed.RefeicoesDef.ToString().Equals(taxSummary.Data.tax_unidmed))
										taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Abatimento + " " + taxSummary.Data.tax_descricao + " " + DateUtilities.ShortDate(taxSummary.Data.INICIODIVIDA);
									else taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Abatimento + " " + taxSummary.Data.tax_descricao + " " + DateUtilities.MonthYear(taxSummary.Data.INICIODIVIDA);
								}
								else if (taxSummary.Data.ins_tipo != null && taxSummary.Data.ins_tipo.ToUpper() == "C" && taxSummary.Data.ins_doccodtd == null)
								{
									if (Tax_UnidMed.Refeicoes.ToString().Equals(taxSummary.Data.tax_unidmed) || Tax_UnidMed.RefeicoesDef.ToString().Equals(taxSummary.Data.tax_unidmed))
										taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Acrescimo + " " + taxSummary.Data.tax_descricao + " " + DateUtilities.ShortDate(taxSummary.Data.INICIODIVIDA);
									else taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Acrescimo + " " + taxSummary.Data.tax_descricao + " " + DateUtilities.MonthYear(taxSummary.Data.INICIODIVIDA);
								}
								else if (taxSummary.Data.ins_tsusid != null)
								{
									if (Tax_UnidMed.Refeicoes.ToString().Equals(taxSummary.Data.tax_unidmed) || Tax_UnidMed.RefeicoesDef.ToString().Equals(taxSummary.Data.tax_unidmed))
										taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Suspensao + " " + taxSummary.Data.tax_descricao + " " + DateUtilities.ShortDate(taxSummary.Data.INICIODIVIDA);
									else taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Suspensao + " " + taxSummary.Data.tax_descricao + " " + DateUtilities.MonthYear(taxSummary.Data.INICIODIVIDA);
								}
								else
								{
									// Monthly and meal units show the debt period when an end date
									// exists. If start and end fall in different years, such as
									// November to the next January, both dates carry the year; in
									// the same year only the end date does. Without an end date
									// the fallback below supplies the label.
									if (taxSummary.Data.tax_unidmed != null && (taxSummary.Data.tax_unidmed.ToUpper() == Tax_UnidMed.Mes.ToString().ToUpper() ||
										Tax_UnidMed.Refeicoes.ToString().Equals(taxSummary.Data.tax_unidmed) || Tax_UnidMed.RefeicoesDef.ToString().Equals(taxSummary.Data.tax_unidmed)))
									{
										var taxTerminoDivida = taxSummary.Data.TERMINODIVIDA;
										if (taxTerminoDivida != null)
										{
											if (taxSummary.Data.INICIODIVIDA.Value.Year != taxTerminoDivida.Value.Year)
												taxSummary.DescriptionToPresent = taxSummary.Data.tax_descricao + " " + DateUtilities.DayMonthYear(taxSummary.Data.INICIODIVIDA) + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(taxSummary.Data.TERMINODIVIDA);
											else
												taxSummary.DescriptionToPresent = taxSummary.Data.tax_descricao + " " + DateUtilities.DayMonth(taxSummary.Data.INICIODIVIDA) + " " + ESPORT.Resources.Internal.a + " " + DateUtilities.DayMonthYear(taxSummary.Data.TERMINODIVIDA);
										}
									}
									else if (!String.IsNullOrWhiteSpace(taxSummary.Data.tax_unidut) && (taxSummary.Data.tax_unidut.Equals(Tax_UnidUt.Linhadoceiros.ToString()) || taxSummary.Data.tax_unidut.Equals(Tax_UnidUt.RestauranteEscolar.ToString())))
									{
										// Incluir os horarios associados a taxa

										var dispose = false;
										// With no context passed in, one is opened only for the
										// schedule query, with an unlimited timeout, and disposed
										// right after. ctx is then set to null, so the next such
										// row opens a fresh one; a caller's context is reused and
										// never disposed here.
										if (ctx == null)
										{
											ctx = EFLoader.LoadInstance();
											ctx.Database.CommandTimeout = int.MaxValue;
											dispose = true;
										}

										var horario = "";
										var nl = Environment.NewLine;

										try
										{
											// Schedule descriptions for this enrollment, utility
											// unit and debt period, one label line each. Any
											// failure in the query or in the dispose is swallowed,
											// which leaves the label to the fallback.
											var horlist = ctx.spo_selectInscricaoHorario(taxSummary.Data.ins_id, taxSummary.Data.tax_unidut, taxSummary.Data.INICIODIVIDA, taxSummary.Data.TERMINODIVIDA).ToList();
											if (dispose)
											{
												try
												{
													ctx.Dispose();
													ctx = null;
												}
												catch { }
											}

											foreach (var item in horlist)
												horario = horario + item.DESCRICAO + nl;
										}
										catch (Exception)
										{ }

										if (!string.IsNullOrWhiteSpace(horario))
										{
											// Cuts the trailing newline, so three schedules give
											// exactly three lines and no blank fourth one.
											if (horario.EndsWith(nl))
												horario = horario.Substring(0, horario.Length - nl.Length);

											taxSummary.DescriptionToPresent = horario;
										}
									}

									// Fallback for any plain period row still without a label: tax
									// description plus the start month and year.
									if (String.IsNullOrWhiteSpace(taxSummary.DescriptionToPresent))
										taxSummary.DescriptionToPresent = taxSummary.Data.tax_descricao + " " + DateUtilities.MonthYear(taxSummary.Data.INICIODIVIDA);
								}

								// Rows due on or before _DebtsUntil are billed, except type G
								// taxes in metres, for which BILL is not set here. Rows due later,
								// or with no charge date (the lifted comparison with null is
								// false), are billed only when OBRIGATORIO is true.
								if (taxSummary.Data.ACOBRAREM <= _DebtsUntil)
								{
									if ((taxSummary.Data.tax_tipo != null && taxSummary.Data.tax_tipo.ToUpper() == Tax_Tipo.G.ToString().ToUpper() && taxSummary.Data.tax_unidmed.ToUpper() == Tax_UnidMed.Metros.ToString().ToUpper()) == false)
										taxSummary.BILL = true;
								}
								else taxSummary.BILL = taxSummary.Data.OBRIGATORIO ?? false;

								// A missing debt value counts as zero.
								taxSummary.BillValue = taxSummary.Data.VALOREMDIVIDA ?? 0;

								// HierarchyLevel 2 for taxes
								taxSummary.HierarchyLevel = 2;

								results.Add(taxSummary);
							}
						}
					}

					// ADD TAXES that have metro referencing
					foreach (var Taxa in d.Where(A => A.ins_txpid != null && A.tax_tipo == Tax_Tipo.G.ToString() && A.tax_unidmed == Tax_UnidMed.Metros.ToString() && A.ins_tipo == null).Select(p => p.ins_txpid).Distinct())
					{
						// ADD Summary of tax that belongs to previous node
						var taxSummary = new Spo_selectDividasIndividuo(d.Where(p => p.ins_txpid == Taxa && p.ins_tipo == null).OrderBy(x => x.ACOBRAREM ?? x.INICIODIVIDA.Value).ThenBy(x => x.INICIODIVIDA.Value).ToList().FirstOrDefault());
						// Metre-based tax: one node per ins_txpid, built from its earliest row
						// without ins_tipo. It sits directly under the person at level 2, is never
						// billed and shows the debt value, which must not be null.
						taxSummary.ParentID = indID;
						var taxsummaryID = Guid.NewGuid();
						taxSummary.ListID = taxsummaryID;

						taxSummary.DescriptionToPresent = taxSummary.Data.tax_descricao;
						taxSummary.BILL = false;
						taxSummary.BillValue = taxSummary.Data.VALOREMDIVIDA.Value;
						taxSummary.HierarchyLevel = 2;

						// The node's data is reset to a single unit with no discounts, no family
						// discount and no fine, 13th-month, renewal or end-of-enrollment flags,
						// dated today.
						taxSummary.Data.QUANTIDADEDIVIDA = 1;
						taxSummary.Data.PARARENOVAR = false;
						taxSummary.Data.DESCONTOUNITARIO = 0;
						taxSummary.Data.EMULTA = false;
						taxSummary.Data.E13 = false;
						taxSummary.Data.FIMINSCRICAO = false;
						taxSummary.Data.UNITARIOCOMDESCONTO = 0;
						taxSummary.Data.ins_descod = null;
						taxSummary.Data.ins_desperc = null;
						taxSummary.Data.ins_desfamcod = null;
						taxSummary.Data.ins_desfamperc = null;

						taxSummary.Data.INICIODIVIDA = DateTime.Today;
						taxSummary.Data.TERMINODIVIDA = DateTime.Today;
						taxSummary.Data.ACOBRAREM = DateTime.Today;

						results.Add(taxSummary);
					}

					// ADD manual invoices
					foreach (var Inscricao in d.Where(A => A.ins_txpid != null && A.tax_tipo == Tax_Tipo.G.ToString() && A.tax_unidmed == Tax_UnidMed.Metros.ToString() && A.ins_tipo != null).Select(p => p.ins_id).Distinct())
					{
						// ADD Summary of tax that belongs to previous node
						var taxSummary = new Spo_selectDividasIndividuo(d.Where(p => p.ins_id == Inscricao.Value).OrderBy(x => x.ACOBRAREM ?? x.INICIODIVIDA.Value).ThenBy(x => x.INICIODIVIDA.Value).ToList().FirstOrDefault());
						// Manual invoice: one node per enrollment of a metre-based tax with
						// ins_tipo set, built from that enrollment's earliest row and never
						// billed.
						taxSummary.ParentID = indID;
						var taxsummaryID = Guid.NewGuid();
						taxSummary.ListID = taxsummaryID;

						taxSummary.DescriptionToPresent = taxSummary.Data.tax_descricao;
						// Same label precedence as the period rows, but without dates, except
						// suspension, which adds month and year; EMULTA must have a value.
						if (taxSummary.Data.EMULTA.Value) taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Multade + " " + taxSummary.Data.tax_descricao;
						else if (taxSummary.Data.E13.HasValue && taxSummary.Data.E13 == true) taxSummary.DescriptionToPresent = ESPORT.Resources.Internal._13mesde + " " + taxSummary.Data.tax_descricao;
						else if (taxSummary.Data.ins_tipo != null && taxSummary.Data.ins_tipo.ToUpper() == "B" && taxSummary.Data.ins_doccodtd == null) taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Abatimento + " " + taxSummary.Data.tax_descricao;
						else if (taxSummary.Data.ins_tipo != null && taxSummary.Data.ins_tipo.ToUpper() == "C" && taxSummary.Data.ins_doccodtd == null) taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Acrescimo + " " + taxSummary.Data.tax_descricao;
						else if (taxSummary.Data.ins_tsusid != null) taxSummary.DescriptionToPresent = ESPORT.Resources.Internal.Suspensao + " " + taxSummary.Data.tax_descricao + " " + DateUtilities.MonthYear(taxSummary.Data.INICIODIVIDA);

						taxSummary.BILL = false;
						taxSummary.BillValue = taxSummary.Data.VALOREMDIVIDA.Value;
						taxSummary.HierarchyLevel = 2;

						// Reset like the metre-based node: one unit, no discounts or flags, all
						// three dates set to today.
						taxSummary.Data.QUANTIDADEDIVIDA = 1;
						taxSummary.Data.PARARENOVAR = false;
						taxSummary.Data.DESCONTOUNITARIO = 0;
						taxSummary.Data.EMULTA = false;
						taxSummary.Data.E13 = false;
						taxSummary.Data.FIMINSCRICAO = false;
						taxSummary.Data.UNITARIOCOMDESCONTO = 0;
						taxSummary.Data.ins_descod = null;
						taxSummary.Data.ins_desperc = null;
						taxSummary.Data.ins_desfamcod = null;
						taxSummary.Data.ins_desfamperc = null;

						taxSummary.Data.INICIODIVIDA = DateTime.Today;
						taxSummary.Data.TERMINODIVIDA = DateTime.Today;
						taxSummary.Data.ACOBRAREM = DateTime.Today;

						results.Add(taxSummary);
					}

					// ADD DOCUMENTS
					foreach (var Taxa in d.Where(A => A.ins_txpid == null).Select(p => p.ins_id).Distinct())
					{
						// ADD Summary of tax that belongs to previous node
						var docSummary = new Spo_selectDividasIndividuo(d.Where(p => p.ins_id == Taxa).OrderBy(x => x.ACOBRAREM ?? x.INICIODIVIDA.Value).ThenBy(x => x.INICIODIVIDA.Value).ToList().FirstOrDefault());
						// Document: rows without ins_txpid give one node per enrollment, built
						// from its earliest row. It sits at level 2 under the person and carries
						// the same padded document reference as a document tax header.
						docSummary.ParentID = indID;
						var taxsummaryID = Guid.NewGuid();
						docSummary.ListID = taxsummaryID;

						docSummary.DescriptionToPresent = ESPORT.Resources.Internal.Documento + " " + docSummary.Data.ins_doccentro + "." + ("0000" + docSummary.Data.ins_docempid).Substring(("0000" + docSummary.Data.ins_docempid).Length - 3) + "-" + docSummary.Data.ins_doccodtd + "-" + docSummary.Data.ins_docnumero;

						docSummary.BILL = true;
						// Billing follows OBRIGATORIO, with a missing value counting as not
						// billed; the debt value must not be null.
						docSummary.BILL = docSummary.Data.OBRIGATORIO ?? false;
						docSummary.BillValue = docSummary.Data.VALOREMDIVIDA.Value;
						docSummary.HierarchyLevel = 2;

						results.Add(docSummary);
					}
				}

				// vai buscar uma lista distinta de inscrições
				var insIDs = results.Select(c => c.Data.ins_id).Distinct().ToList();
				// Runs once per distinct enrollment id among all built nodes, person and metre
				// nodes included, so every node's ins_id must have a value. The list is passed by
				// ref, so the call can replace it.
				foreach (var insID in insIDs)
					CheckQuantityDiscount(insID.Value, ref results);

				return results;
			}
			catch (Exception ex)
			{
				// Any failure goes to the caller; no partly built list is returned.
				throw ex;
			}
		}
	}
}
