/*
 * Payment line for IPaymentLine tying a paid amount to an originating document id; ValorPago is
 * nullable.
 */
using Shared.Integration.Interfaces;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    public class ZendelinErpDocReceitaLinePayment : IPaymentLine
    {
        //<DETREC>                       
        public int IdLinha { get; set; }

        public int IdDocOri { get; set; }
        public decimal? ValorPago { get; set; }

        //</DETREC>     
    }
}
