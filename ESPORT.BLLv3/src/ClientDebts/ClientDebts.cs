using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.ClientDebts
{
    /// <summary>
    /// Debt calculations on a member's enrolments (discounts of a charge, billing periods).
    /// </summary>
    public partial class ClientDebts : BaseManager
    {
        /// <summary>
        /// Justification row (not saved) carrying the discounts that the inscription grants on its
        /// next charge: the plan discount, the family discount and the first promotional step whose
        /// number of periods is still above the payments made (as Dividas builds it for a debit).
        /// </summary>
        public static spodocumentos_justificacao GetJustificationFromInscription(spoinscricoes inscription)
        {
            var justification = new spodocumentos_justificacao() { jus_id = Guid.NewGuid(), jus_quant = 0, jus_valordesconto = 0, jus_valordescquant = 0, jus_valormulta = 0 };
            justification.jus_codti = inscription.ins_ivacod;
            justification.jus_perciva = inscription.ins_ivaperc;
            justification.jus_punit = inscription.ins_preco;
            justification.jus_descod = inscription.ins_descod;
            justification.jus_desperc = inscription.ins_desperc;
            justification.jus_desfamcod = inscription.ins_desfamcod;
            justification.jus_desfamperc = inscription.ins_desfamperc;

            var steps = new[]
            {
                new { Cod = inscription.ins_desprocod1, Perc = inscription.ins_desproperc1, NPer = inscription.ins_despronper1 },
                new { Cod = inscription.ins_desprocod2, Perc = inscription.ins_desproperc2, NPer = inscription.ins_despronper2 },
                new { Cod = inscription.ins_desprocod3, Perc = inscription.ins_desproperc3, NPer = inscription.ins_despronper3 },
                new { Cod = inscription.ins_desprocod4, Perc = inscription.ins_desproperc4, NPer = inscription.ins_despronper4 },
                new { Cod = inscription.ins_desprocod5, Perc = inscription.ins_desproperc5, NPer = inscription.ins_despronper5 },
                new { Cod = inscription.ins_desprocod6, Perc = inscription.ins_desproperc6, NPer = inscription.ins_despronper6 },
            };
            var step = steps.FirstOrDefault(s => s.Perc != null && s.NPer > inscription.ins_npagam);
            justification.jus_desprocod = step?.Cod;
            justification.jus_desproperc = step?.Perc;

            if (justification.jus_descod == null && justification.jus_desperc == 0)
                justification.jus_desperc = null;
            if (justification.jus_desfamcod == null && justification.jus_desfamperc == 0)
                justification.jus_desfamperc = null;

            return justification;
        }

        /// <summary>
        /// Discount (positive amount) on quantity units of unitPrice: each percentage of the
        /// justification (plan, family, promotional, quantity) taken on the same gross base, plus a
        /// discount given as a value. Null when there is no price.
        /// </summary>
        public static decimal? GetUnitDiscount(spodocumentos_justificacao justification, decimal? unitPrice, decimal quantity, decimal? quantityDiscountPercent, decimal? discountValue)
        {
            if (unitPrice == null)
                return null;

            decimal baseAmount = unitPrice.Value * quantity;
            decimal percent = (justification?.jus_desperc ?? 0) + (justification?.jus_desfamperc ?? 0) + (justification?.jus_desproperc ?? 0)
                              + (quantityDiscountPercent ?? justification?.jus_desqtperc ?? 0);

            return Math.Round(baseAmount * percent / 100, 2, MidpointRounding.AwayFromZero) + (discountValue ?? 0);
        }

        /// <summary>
        /// End of the next billing period of a fee from startDate: taxDates holds the periods
        /// already walked (this call adds the new one), so successive calls give successive period
        /// ends. Unless pastEndDate, the end is kept within endDate. Null when the fee's type or unit
        /// is unknown or no period can be found.
        /// </summary>
        public static DateTime? PeriodEnd(List<spotaxperiodos> taxDates, DateTime startDate, DateTime endDate, string taxType, string taxUnit, short? nDays, bool pastEndDate)
        {
            Tax_Tipo type;
            Tax_UnidMed unit;
            if (!Enum.TryParse(taxType, true, out type) || !Enum.TryParse(taxUnit, true, out unit))
                return null;

            var periodStart = taxDates.Any() ? taxDates.Last().tpe_termino.Value.AddDays(1) : startDate;
            var periodEnd = Dividas.LastDayofPeriod(0, periodStart, endDate, type, unit, nDays);
            if (periodEnd == null)
                return null;

            if (!pastEndDate && periodEnd > endDate)
                periodEnd = endDate;

            taxDates.Add(new spotaxperiodos() { tpe_tipo = taxUnit, tpe_inicio = periodStart, tpe_termino = periodEnd });
            return periodEnd;
        }
    }
}
