/*
 * Pairs an annulment reason id with its text; until assigned, IdMotAnul reads 0 and MotAnul null.
 */
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    public class ZendelinErpMotAnul
    {
        /// <summary>
        /// IDMOTANUL 
        /// </summary>
        public int IdMotAnul { get; set; }
        /// <summary>
        /// MOTANUL 
        /// </summary>
        public string MotAnul { get; set; }

        public ZendelinErpMotAnul()
        { }
    }
}
