namespace Shared.Printing.EPrint.Interfaces
{
    /// <summary>
    /// Total dos Documentos em Aberto - Incidencias de IVA do registo do cliente
    /// </summary>
    public class OpenDocumentsTotal
    {
        /// <summary>
        /// Total em Dividas
        /// </summary>
        public decimal? totalEmDivida { get; set; }
    }
}
