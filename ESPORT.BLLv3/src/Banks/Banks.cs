/*
 * Lists active banks as Bank contracts, reading the bancos set through the db inherited from
 * BaseManager.
 */
using System.Collections.Generic;
using System.Linq;

using ESPORT.Contracts;
using ESPORT.DataModel;
using System.Data.Entity.Validation;
using ESPORT.Resources;

namespace ESPORT.BLLv3.Banks
{
    public class Banks : BaseManager
    {
        public List<ESPORT.Contracts.Bank> GetBanks(string id, GeneralInputParameters input)
        {
            // A null id returns every bank whose status_banco is true. A non-null id narrows the
            // list to that id, so an unknown or inactive id yields an empty list. The input
            // argument is not read.
            List<ESPORT.Contracts.Bank> result = db.bancos.Where(e => (id == null || e.id_banco == id) && e.status_banco == true)
                                                  .Select(e =>
                                                  new Contracts.Bank
                                                  {
                                                      Id = e.id_banco,
                                                      Name = e.nome_banco,
                                                      SWIFT = e.bic_banco,
                                                  }).ToList();
            return result;
        }
    }
}
