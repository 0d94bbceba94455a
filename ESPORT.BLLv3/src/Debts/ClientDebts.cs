/*
 * Reads the open debt rows of the v_ClientDebts view, for one client or for all, and reshapes them
 * into a tree for charging: one DebtsMaster per client_id, one DebtsDetail per row, and one
 * DebtsJustification per detail. GetDebtsForCharge does all the work in memory after a single
 * query, and the nested classes only hold data. Client identity comes from the first row of each
 * group. Each row's outstanding value is its price times quantity, less what was already paid,
 * rounded to cents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.DataModel;

namespace ESPORT.BLLv3.ClientDebts
{
    /// <summary>
    /// Open debts of the clients (view v_ClientDebts), grouped by client as a master with its
    /// debt lines, each line with the justifications (periods) it charges.
    /// </summary>
    public partial class ClientDebts : BaseManager
    {
        /// <summary>
        /// One client and its debt lines. The identity fields are copied from the individual
        /// columns when IsIndividual is true and from the entity columns otherwise; the card number
        /// and letter exist only for individuals and stay null for entities.
        /// </summary>
        [Serializable]
        public class DebtsMaster
        {
            public Guid? ClientId { get; set; }
            public bool IsIndividual { get; set; }
            public string Name { get; set; }
            public string Country { get; set; }
            public string VATNumber { get; set; }
            public string Address { get; set; }
            public string ZipCode { get; set; }
            public int? CardNumber { get; set; }
            public string CardLetter { get; set; }
            public List<DebtsDetail> Details { get; set; } = new List<DebtsDetail>();
        }

        /// <summary>
        /// One open enrolment row of the view, with its ins_ fields copied as read, except
        /// ins_docempid, which is kept only when the row has a document number. DebtValue is the
        /// amount still owed after payments, and Discount is set to 0.
        /// </summary>
        [Serializable]
        public class DebtsDetail
        {
            public Guid? ins_id { get; set; }
            public Guid? ins_ptindid { get; set; }
            public int? ins_docempid { get; set; }
            public string ins_doccentro { get; set; }
            public string ins_doccodtd { get; set; }
            public int? ins_docnumero { get; set; }
            public string ins_tipo { get; set; }
            public decimal? ins_preco { get; set; }
            public int? ins_ivacod { get; set; }
            public decimal? ins_ivaperc { get; set; }
            public string Description { get; set; }
            public decimal? Quantity { get; set; }
            public int? DiscountCode { get; set; }
            public decimal? DiscountPercentage { get; set; }
            public int? DiscountCodeFamily { get; set; }
            public decimal? DiscountPercentageFamily { get; set; }
            public int? DiscountCodePromocional { get; set; }
            public decimal? DiscountPercentagePromocional { get; set; }
            public int? DiscountCodeQuantity { get; set; }
            public decimal? DiscountPercentageQuantity { get; set; }
            public DateTime? DebtStart { get; set; }
            public DateTime? DebtEnd { get; set; }
            public decimal? Discount { get; set; }
            public decimal? DebtValue { get; set; }
            public List<DebtsJustification> Justifications { get; set; } = new List<DebtsJustification>();
        }

        /// <summary>
        /// A charged period of a debt line. GetDebtsForCharge builds exactly one per detail,
        /// selected and not a fine, with the same price, quantity, value and period as the detail.
        /// </summary>
        [Serializable]
        public class DebtsJustification
        {
            public bool? Selected { get; set; }
            public int? ins_ivacod { get; set; }
            public decimal? ins_ivaperc { get; set; }
            public decimal? ins_preco { get; set; }
            public decimal? Quantity { get; set; }
            public decimal? UnitaryDiscount { get; set; }
            public bool? IsFine { get; set; }
            public decimal? DebtValue { get; set; }
            public DateTime? DebtStart { get; set; }
            public DateTime? DebtEnd { get; set; }
            public DateTime? CollectIn { get; set; }
            public string PosteriorDescription { get; set; }
        }

        /// <summary>
        /// Which debts to charge: one client's, or every client's when ClientId is null.
        /// </summary>
        public class DebtParameters
        {
            public Guid? ClientId { get; set; }
        }

        /// <summary>
        /// Result of GetDebtsForCharge: one master per distinct client_id in the rows read, in the
        /// order the grouping first meets them.
        /// </summary>
        public class DebtsForCharge
        {
            public List<DebtsMaster> lstDebts { get; set; } = new List<DebtsMaster>();
        }

        /// <summary>
        /// Reads the open debts from v_ClientDebts and groups them by client; every line and its
        /// single justification come selected, to be charged whole.
        /// </summary>
        public DebtsForCharge GetDebtsForCharge(DebtParameters debtParameters)
        {
            // With ClientId null the condition holds for every row, so all open debts are read;
            // otherwise only that client's debts are read. The filter runs in the database, and
            // the rows are then materialized once for the grouping below.
            var rows = db.v_ClientDebts.Where(p => debtParameters.ClientId == null || p.client_id == debtParameters.ClientId).ToList();
            var result = new DebtsForCharge();
            // Rows with a null client_id fall into one group whose key is null.
            foreach (var client in rows.GroupBy(p => p.client_id))
            {
                var first = client.First();
                // A row with an individual enrolment id marks the client as an individual; only
                // the first row is checked, so the other rows of the group are taken to be of the
                // same kind.
                var isIndividual = first.ins_indid.HasValue;
                var master = new DebtsMaster
                {
                    ClientId = client.Key,
                    IsIndividual = isIndividual,
                    Name = isIndividual ? first.ind_nome : first.ent_nome,
                    Country = isIndividual ? first.ind_pais : first.ent_pais,
                    VATNumber = isIndividual ? first.ind_ncont : first.ent_ncont,
                    CardNumber = isIndividual ? first.ind_socion : null,
                    CardLetter = isIndividual ? first.ind_sociol : null
                };
                foreach (var row in client)
                {
                    // A missing quantity counts as one unit.
                    var quantity = row.ins_quant ?? 1;
                    // Example: price 10.125, quantity 2 and already paid 5 give 20.25 - 5 = 15.25.
                    // Price 10.125, quantity 1 and paid 0 give 10.125, which rounds away from zero
                    // to 10.13, where banker's rounding would give 10.12. A missing price counts
                    // as 0, so such a row's value is minus what was paid.
                    var value = Math.Round(row.ins_preco.GetValueOrDefault() * quantity - row.ins_japago, 2, MidpointRounding.AwayFromZero);
                    var detail = new DebtsDetail
                    {
                        ins_id = row.ins_id,
                        ins_ptindid = row.ins_ptindid,
                        ins_docempid = row.ins_docnumero.HasValue ? row.ins_docempid : (int?)null,
                        ins_doccentro = row.ins_doccentro,
                        ins_doccodtd = row.ins_doccodtd,
                        ins_docnumero = row.ins_docnumero,
                        ins_tipo = row.ins_tipo,
                        ins_preco = row.ins_preco,
                        ins_ivacod = row.ins_ivacod,
                        ins_ivaperc = row.ins_ivaperc,
                        Description = row.tax_descricao,
                        Quantity = quantity,
                        DiscountCode = row.ins_descod,
                        DiscountPercentage = row.ins_desperc,
                        DiscountCodeFamily = row.ins_desfamcod,
                        DiscountPercentageFamily = row.ins_desfamperc,
                        DebtStart = row.ins_inicio,
                        DebtEnd = row.ins_termino,
                        Discount = 0,
                        DebtValue = value
                    };
                    // The single justification repeats the whole line, so charging it charges the
                    // full outstanding value.
                    detail.Justifications.Add(new DebtsJustification
                    {
                        Selected = true,
                        ins_ivacod = row.ins_ivacod,
                        ins_ivaperc = row.ins_ivaperc,
                        ins_preco = row.ins_preco,
                        Quantity = quantity,
                        UnitaryDiscount = 0,
                        IsFine = false,
                        DebtValue = value,
                        DebtStart = row.ins_inicio,
                        DebtEnd = row.ins_termino
                    });
                    master.Details.Add(detail);
                }
                result.lstDebts.Add(master);
            }
            return result;
        }
    }
}
