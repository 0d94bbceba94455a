/*
 * Turns debt rows for an individual or an entity into new justification records, copies such a
 * record field by field, and totals the outstanding debt of one individual for one insId on a
 * date. The two mapping methods differ only in which key they fill: fpj_indid for individuals,
 * fpj_entid for entities. GetDebtsValue calls the spo_selectDividasIndividuo stored procedure,
 * runs CheckQuantityDiscount on the rows for each distinct ins_id, then sums VALOREMDIVIDA.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.DataModel;
using Shared.Utils.Extensions;
using ESPORT.Resources;
using System.Data.Entity.Core.Objects;
using System.Data.Entity;

namespace ESPORT.BLL
{
    public partial class Dividas
    {
        /// <summary>
        /// Converter Spo_selectDividasIndividuo to spofacturacaoprestadores_justificacao
        /// </summary>
        public static List<spofacturacaoprestadores_justificacao> Mapspofacturacaoprestadores_justificacaoFromSpo_selectDividasIndividuo(List<Spo_selectDividasIndividuo> lstOrigin, int empId)
        {
            // An empty input list gives an empty result; each source row yields exactly one record
            // with a fresh fpj_id.
            var lstDestination = new List<spofacturacaoprestadores_justificacao>();

            foreach (var item in lstOrigin)
            {
                // Prefixing "0" and keeping the last two characters left-pads the month, so 3
                // becomes "03" and 11 becomes "011", then "11". INICIODIVIDA must have a value, or
                // .Value throws.
                var mes = "0" + item.Data.INICIODIVIDA.Value.Month.ToString();
                // The Guid casts throw if ins_indid or ins_id is null. The codes "F" and "V" are
                // the same for every row, and ins_preco fills fpj_tcocomvalor, fpj_valorinc and
                // fpj_valorincpt alike.
                lstDestination.Add(new spofacturacaoprestadores_justificacao
                {
                    fpj_anomes = item.Data.INICIODIVIDA.Value.Year.ToString() + mes.Substring(mes.Length - 2, 2),
                    fpj_cdeid = null,
                    fpj_centropt = null,
                    fpj_codtdpt = null,
                    fpj_empid = empId,
                    fpj_empidpt = null,
                    fpj_id = Guid.NewGuid(),
                    fpj_indid = (Guid)item.Data.ins_indid,
                    fpj_entid = null,
                    fpj_insid = (Guid)item.Data.ins_id,
                    fpj_numeropt = null,
                    fpj_taxid = item.Data.ins_txpid,
                    fpj_taxterctt = "F",
                    fpj_tcocomperc = null,
                    fpj_tcocomvalor = item.Data.ins_preco,
                    fpj_tcoid = null,
                    fpj_tcotipo = "V",
                    fpj_valorinc = item.Data.ins_preco,
                    fpj_valorincpt = item.Data.ins_preco
                });
            }

            // Records are in the same order as lstOrigin.
            return lstDestination;
        }

        /// <summary>
        /// Converter Spo_selectDividasEntidade to spofacturacaoprestadores_justificacao
        /// </summary>
        public static List<spofacturacaoprestadores_justificacao> Mapspofacturacaoprestadores_justificacaoFromSpo_selectDividasEntidade(List<Spo_selectDividasEntidade> lstOrigin, int empId)
        {
            var lstDestination = new List<spofacturacaoprestadores_justificacao>();

            foreach (var item in lstOrigin)
            {
                // Same two-digit month padding as the individual mapping: month 7 gives "07"
                // appended to the year.
                var mes = "0" + item.Data.INICIODIVIDA.Value.Month.ToString();
                // fpj_indid stays null here, and ins_entid must be non-null for the Guid cast.
                lstDestination.Add(new spofacturacaoprestadores_justificacao
                {
                    fpj_anomes = item.Data.INICIODIVIDA.Value.Year.ToString() + mes.Substring(mes.Length - 2, 2),
                    fpj_cdeid = null,
                    fpj_centropt = null,
                    fpj_codtdpt = null,
                    fpj_empid = empId,
                    fpj_empidpt = null,
                    fpj_id = Guid.NewGuid(),
                    fpj_indid = null,
                    fpj_entid = (Guid)item.Data.ins_entid,
                    fpj_insid = (Guid)item.Data.ins_id,
                    fpj_numeropt = null,
                    fpj_taxid = item.Data.ins_txpid,
                    fpj_taxterctt = "F",
                    fpj_tcocomperc = null,
                    fpj_tcocomvalor = item.Data.ins_preco,
                    fpj_tcoid = null,
                    fpj_tcotipo = "V",
                    fpj_valorinc = item.Data.ins_preco,
                    fpj_valorincpt = item.Data.ins_preco
                });
            }

            // Nothing is saved here; the caller receives unsaved objects.
            return lstDestination;
        }

        /// <summary>
        /// Cria uma cópia de spofacturacaoprestadores_justificacao
        /// </summary>
        public static spofacturacaoprestadores_justificacao MapSpo_insertFacturacaoPrestadoresResult2spofacturacaoprestadores_justificacao(spofacturacaoprestadores_justificacao Fixa)
        {

            // fpj_id is copied, not regenerated, so the copy has the same key as the source.
            // fpj_cnmid is copied even though the two mapping methods never set it.
            spofacturacaoprestadores_justificacao convertido = new spofacturacaoprestadores_justificacao
            {
                fpj_anomes = Fixa.fpj_anomes,
                fpj_cdeid = Fixa.fpj_cdeid,
                fpj_centropt = Fixa.fpj_centropt,
                fpj_codtdpt = Fixa.fpj_codtdpt,
                fpj_empid = Fixa.fpj_empid,
                fpj_empidpt = Fixa.fpj_empidpt,
                fpj_id = Fixa.fpj_id,
                fpj_indid = Fixa.fpj_indid,
                fpj_entid = Fixa.fpj_entid,
                fpj_insid = Fixa.fpj_insid,
                fpj_numeropt = Fixa.fpj_numeropt,
                fpj_taxid = Fixa.fpj_taxid,
                fpj_taxterctt = Fixa.fpj_taxterctt,
                fpj_tcocomperc = Fixa.fpj_tcocomperc,
                fpj_tcocomvalor = Fixa.fpj_tcocomvalor,
                fpj_tcoid = Fixa.fpj_tcoid,
                fpj_tcotipo = Fixa.fpj_tcotipo,
                fpj_valorinc = Fixa.fpj_valorinc,
                fpj_valorincpt = Fixa.fpj_valorincpt,
                fpj_cnmid = Fixa.fpj_cnmid

            };

            // A null Fixa throws NullReferenceException at the first property read.
            return convertido;
        }

        /// <summary>
        /// Obtem o valor de um preço em divida
        /// </summary>
        public static decimal? GetDebtsValue(ESPORT.DataModel.ESDataModel ctx, Guid indID, Guid insId, DateTime dateDebts)
        {
            // Stays null only if an exception escapes, in which case nothing is returned.
            decimal? vl = null;
            // Records whether this method created the context, so that only a context it owns gets
            // disposed.
            var inctx = false;
            try
            {
                if (ctx == null)
                {
                    // A caller-supplied context is used as is; only a missing one is loaded here.
                    ctx = EFLoader.LoadInstance();
                    // int.MaxValue seconds removes any practical limit on the stored procedure's
                    // run time.
                    ctx.Database.CommandTimeout = int.MaxValue;
                    inctx = true;
                }

                // Output parameter declared for the procedure's total; the sum below comes from
                // the rows instead.
                ObjectParameter parVlDebts = new ObjectParameter("ValorTotalEmDivida", typeof(decimal));
                var rDebtsInd = new List<spo_selectDividasIndividuo_Result>();
                rDebtsInd = ctx.spo_selectDividasIndividuo(false, indID, dateDebts, dateDebts, null, null, insId, true, false
                                                        , null, true, parVlDebts).ToList();

                // Wraps each raw result so CheckQuantityDiscount can work on the
                // Spo_selectDividasIndividuo type.
                var Debts = rDebtsInd.Select(c => new Spo_selectDividasIndividuo(c)).ToList();

                // Distinct ins_id values are processed once each; item.Value throws if any row has
                // a null ins_id.
                foreach (var item in Debts.Select(c => c.Data.ins_id).Distinct().ToList())
                {
                    // Passed by ref, so CheckQuantityDiscount may replace Debts as well as change
                    // its rows, and later passes see the result.
                    CheckQuantityDiscount(item.Value, ref Debts);
                }
                if (rDebtsInd != null)
                {
                    // With no rows the sum is 0, so the method returns 0 rather than null.
                    vl = Debts.Sum(s => s.Data.VALOREMDIVIDA) ?? 0;
                }


            }
            catch (Exception ex)
            {
                // Exceptions go on to the caller, after the finally block has run.
                throw ex;
            }
            finally
            {
                // Errors while disposing an owned context are swallowed, so they never hide the
                // result or an earlier exception.
                if (inctx)
                    try { ctx.Dispose(); }
                    catch { }
            }
            return vl;
        }

    }
}
