/*
 * Works out how full an event session is on one day and what its maximum capacity is. It finds the
 * event and its facility, then fixes a one-day window that starts at the requested date, or today
 * by default. Two figures are counted inside that window. One is the active identifiers of
 * enrollments in active "L" projects that have an open or unexpired cart. The other is the summed
 * tax quantity of the distinct document-detail rows tied to those enrollments. The sum of the two
 * is the current occupation.
 */
namespace ESPORT.BLLv3.EventCapacity
{
    using System;
    using System.Linq;
    using System.Net;
    using System.ServiceModel.Web;
    using ESPORT.Resources;
    using ESPORT.COM;

    public class EventCapacity : BaseManager
    {
        public Contracts.EventCapacity GetEventCapacity(Guid? id, Contracts.EventCapacityInputParameters input)
        {
            // The id is checked first, so a missing one fails before any database lookup.
            if (!id.HasValue) throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            var bil = db.bileventos.Find(id);
            if (bil == null) throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.NotFound);

            var dbfacility = bil?.spohorarios_master?.sporecintos;

            // The default window runs from midnight today to midnight tomorrow. The enrollment
            // filters below use inicio >= date and termino < nextDay.
            DateTime? date = DateTime.Today;
            DateTime? nextDay = date.Value.AddDays(1).Date;
            if (input.Date != null)
            {
                date = DateUtils.FromJsonDate(input.Date);
                // The date is parsed in this order: JSON date, then the sortable "s" pattern with
                // quotes stripped, then a general parse, and finally today if all fail.
                date = date ?? (DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out var dt3) ? dt3 : DateTime.TryParse(input.Date, out var dt4) ? dt4 : DateTime.Today);
                nextDay = date.Value.AddDays(1).Date;
            }

            // Distinct keeps a document-detail row shared by several identifiers from being
            // counted more than once.
            var lstCdeIds = db.bilidentificadores.Include("spoinscricoes").Include("spodocumentos_detalhe")
                .Where(p =>
                p.bid_bevid == id
                && p.bid_status == true
                && p.spoinscricoes.spodocumentos_detalhe.Count() > 0
                && p.spoinscricoes.spocenproj.spoprojectos.pro_status == true
                && p.spoinscricoes.spocenproj.spoprojectos.pro_tipo == "L"
                && p.spoinscricoes.ins_inicio >= date
                && p.spoinscricoes.ins_termino < nextDay
                ).SelectMany(r => r.spoinscricoes.spodocumentos_detalhe.Select(c => c.cde_id).ToList()).Distinct().ToList();

            // With no matching rows the Sum is null, so the quantity becomes 0.
            var totalQualidades = db.spodocumentos_detalhe.Where(c => lstCdeIds.Contains(c.cde_id)).Sum(c => c.spoinscricoes.spotaxas.tax_quant) ?? 0;

            // A cart counts when it is active with state 0, or when it has state 2 and a validity
            // of DateTime.Now or later. An expired state-2 cart is not counted.
            var totalBids = db.bilidentificadores.Where(p =>
                p.bid_bevid == id
                && p.bid_status == true
                && p.spoinscricoes.portalcarrinhocompras.Any(r => (r.portalcarrinhocompras_master.ccm_status == true && r.portalcarrinhocompras_master.ccm_estado == 0) || (r.portalcarrinhocompras_master.ccm_estado == 2 && r.portalcarrinhocompras_master.ccm_validade != null && r.portalcarrinhocompras_master.ccm_validade >= DateTime.Now))
                && p.spoinscricoes.spocenproj.spoprojectos.pro_status == true
                && p.spoinscricoes.spocenproj.spoprojectos.pro_tipo == "L"
                && p.spoinscricoes.ins_inicio >= date
                && p.spoinscricoes.ins_termino < nextDay
                ).Count();

            int qualidades = Convert.ToInt32(totalQualidades);
            //ocupação da sessão tem de somar o nro de capacidades
            var ocupation = totalBids + qualidades;

            // Example: if bev_lotmaximavenda is null or 0 and the facility's rec_lotacao is 200,
            // MaxCapacity is 200. If there is no facility as well, it is 0.
            return new Contracts.EventCapacity
            {
                Id = id.Value,
                Date = date,
                MaxCapacity = bil.bev_lotmaximavenda == 0 || bil.bev_lotmaximavenda == null ? (dbfacility != null ? dbfacility.rec_lotacao : 0) : bil.bev_lotmaximavenda ?? 0,
                CurrentOcupation = ocupation,
            };
        }
        }
}
