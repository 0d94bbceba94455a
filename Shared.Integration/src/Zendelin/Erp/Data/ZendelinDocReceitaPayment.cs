using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using System.Collections.Generic;

namespace Shared.Integration.Zendelin.Erp.Data
{
    /// <summary>
    /// Receipt record implementing IReceipt. Payment and penalty line lists start null.
    /// </summary>
    public class ZendelinDocReceitaPayment : IReceipt
    {
        /// <summary>
        /// Left at 0 until assigned. Neither the receipt id nor IdInvoice is checked here for
        /// consistency with the lines.
        /// </summary>
        public int IdReceipt { get; set; }


        /// <summary> IDDOC    </summary>
        public int IdInvoice { get; set; }

        /// <summary>Data de pagamento</summary>
        public string DataPag { get; set; }

        /// <summary>Valor Pago(Total )</summary>
        public decimal? ValorPago { get; set; }


        /// <summary>Meio de Pagamento</summary>
        public MeioPagamento MeioPag { get; set; }
        /// <summary>Designação do Meio de Pagamento</summary>
        public string DesigMeioPag { get; set; }
        /// <summary>Identificação do Banco</summary>
        public string IdBanco { get; set; }
        /// <summary>Designação do Banco</summary>
        public string DesigBanco { get; set; }
        /// <summary>Num. Cheque</summary>
        public string NumCheque { get; set; }
        /// <summary>Data do Cheque</summary>
        public string DtCheque { get; set; }                                             

        /// <summary>
        /// Guide year, id, issuing service and number are set independently and default to 0 or
        /// null.
        /// </summary>
        public int AnoGuia { get; set; }
        public int IdGuia { get; set; }
        public string ServEmiGuia { get; set; }
        public int NumGuia { get; set; }

        /// <summary>
        /// Carries an error text alongside the data. Nothing here throws when it is set.
        /// </summary>
        public string MsgErr { get; set; }




        //<DETREC>
        public List<IPaymentLine> PaymentLines { get; set; }
        //</DETREC>

        //<DETREC>
        public List<IPenaltyLine> PenaltyLines { get; set; }
        //</DETREC>    

        public ZendelinDocReceitaPayment()
        { }
    }
}
