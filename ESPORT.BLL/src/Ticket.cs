using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ESPORT.DataModel;

namespace ESPORT.BLL
{
    /// <summary>
    /// A ticket bought for an event: what Enrollments enrols and issues identifiers for, and the
    /// printable tickets (one HTML model each) of the identifiers a document paid for.
    /// </summary>
    public class Ticket
    {
        public bool? checkHorario { get; set; }
        public DateTime? dataEvento { get; set; }
        public DateTime? dataInicio { get; set; }
        public DateTime? dataTermino { get; set; }
        public Guid? eventoID { get; set; }
        public decimal? quantidade { get; set; }
        public bool? reserva { get; set; }
        public spodescontos desconto { get; set; }
        public List<bilrectipologias_detalhe> lugares { get; set; }

        /// <summary>
        /// One HTML model per ticket identifier of the document, for the registrations in insIds
        /// (comma separated; all of the document's when null), and of the given member only when
        /// individualID is given.
        /// </summary>
        public List<string> PrintTickets(ESDataModel db, spodocumentos_master master, string insIds = null, Guid? individualID = null)
        {
            return db.spo_selectBilIdentificadoresDocumento(master.cma_empid, master.cma_centro, master.cma_codtd, master.cma_numero, insIds)
                .ToList()
                .Where(b => individualID == null || b.ins_indid == individualID)
                .Select(b => "<html><body>"
                    + "<h2>" + WebUtility.HtmlEncode(b.tax_descricao) + "</h2>"
                    + "<p>" + WebUtility.HtmlEncode(b.cma_codtd + " " + b.cma_centro + "/" + b.cma_numero) + "</p>"
                    + "<p><b>" + WebUtility.HtmlEncode(b.bid_identificador) + "</b></p>"
                    + (b.bid_qtacumulada.HasValue ? "<p>" + b.bid_qtacumulada.Value.ToString("0.##") + "</p>" : "")
                    + (b.valido_ate.HasValue ? "<p>" + b.valido_ate.Value.ToString("dd/MM/yyyy") + "</p>" : "")
                    + "</body></html>")
                .ToList();
        }
    }
}
