/*
 * Declares four nested enums on the partial Dividas class; each member has an explicit integer
 * value, counting up from zero in declaration order.
 */
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using System.Data.Entity;
using System.Data.Entity.Validation;

namespace ESPORT.BLL
{
    public partial class Dividas
    {
        public enum Tax_ProtEmp
        {
            P = 0,
            E = 1,
        }
        public enum Tax_TercTT
        {
            F = 0,
            V = 1,
        }
        /// <summary>
        /// The only enum here with more than two members, v0 through v3 mapping to 0 through 3.
        /// </summary>
        public enum Tax_validaCA
        {
            v0 = 0,
            v1 = 1,
            v2 = 2,
            v3 = 3,
        }
        public enum Tco_Tipo
        {
            P = 0,
            V = 1,
        }
    }
}
