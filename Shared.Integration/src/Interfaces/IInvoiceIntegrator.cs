using Shared.Integration.Interfaces.Data;
using System.Collections.Generic;

namespace Shared.Integration.Interfaces
{
    /// <summary>
    /// Document operations take and return IDocument, so the result may be a new instance rather
    /// than the argument.
    /// </summary>
    public interface IInvoiceIntegrator
    {
        /// <summary>
        /// Get Entity by Vat
        /// </summary>
        /// <param name="vat"></param>
        /// <returns></returns>
        IDataEntity GetEntity(string vat);
        /// <summary>
        /// Insert new Entity 
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        IOperationResult InsertEntity(IDataEntity entity);
        /// <param name="invoice"></param>
        /// <returns></returns>
        IDocument SimulateInvoice(IDocument invoice);
        /// <param name="invoice"></param>
        /// <returns></returns>
        IDocument CreateInvoice(IDocument invoice);
        /// <param name="ir"></param>
        /// <returns></returns>
        IDocument CreateIR(IDocument ir);
        /// <param name="nc"></param>
        /// <returns></returns>
        IDocument CreateNC(IDocument nc);
        /// <param name="nd"></param>
        /// <returns></returns>
        IDocument CreateND(IDocument nd);
        /// <param name="receipt"></param>
        /// <returns></returns>
        IDocument CreateReceipt(IDocument receipt);
        /// <param name="invoice"></param>
        /// <returns></returns>
        IDocument CancelInvoice(IDocument invoice);

        /// <param name="invoice"></param>
        /// <returns></returns>
        IDocument ConsultInvoice(IDocument invoice);
        /// <summary>
        /// Overload keyed by numeric detail and external id, separate from the document-based
        /// lookup.
        /// </summary>
        IDocument ConsultInvoice(int detail, int externalId);
        /// <summary>
        /// datapag is a string, not a DateTime; its format is up to the implementation.
        /// </summary>
        IEnumerable<IDocument> GetReceipts(int detail, int anodoc, int? iddocp, int idtpdocum, string codserv, string datapag, int idpagamentop);

        /// <summary>
        /// Returns raw PDF bytes for a single integer key.
        /// </summary>
        byte[] GetPDF(int arg);
    }
}
