/*
 * Looks up a postal code row by exact code match through the inherited db context, returning the
 * whole row or just its description.
 */
using ESPORT.Data;
using ESPORT.DataModel;
using System.Linq;

namespace ESPORT.BLLv3.Postal
{

    public class Postal : BaseManager
    {
        public string GetPostalLocal(string code)
        {
            // When no row matches, the ?. yields null rather than throwing.
            return db.spocodpostal.FirstOrDefault(e => e.cp_codigo == code)?.cp_descricao;
        }

        public spocodpostal GetPostal(string code)
        {
            return db.spocodpostal.FirstOrDefault(e => e.cp_codigo == code);
        }
    }

}
