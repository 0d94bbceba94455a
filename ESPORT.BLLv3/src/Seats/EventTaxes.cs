/*
 * Lists the taxes attached to an event's sectors by joining the tax-schedule rows for
 * input.EventId to their sector and tax records.
 */
using ESPORT.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.Seats
{
    public class EventTaxes : BaseManager
    {
        public List<Contracts.SectorTax> GetEventTaxes(int? id, EventTaxesListInputParameters input)
        {
            return (from bth in db.biltaxahorarios
                           join bs in db.bilsetores on bth.tho_setid equals bs.set_id
                           where bth.tho_bevid == input.EventId
                           join st in db.spotaxas on bth.tho_taxid equals st.tax_id
                           select new Contracts.SectorTax
                           {
                               // One SectorTax is made per joined row, each with quantity 1, so a
                               // sector with several taxes gives several entries. The inner joins
                               // drop rows whose sector or tax is missing.
                               SectorId = bs.set_id,
                               TaxId = st.tax_id,
                               Description = st.tax_descricao,
                               Price = st.tax_preco,
                               Quantity = 1
                           }).ToList();
        }
    }
}
