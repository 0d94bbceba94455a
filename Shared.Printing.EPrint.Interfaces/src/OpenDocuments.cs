using System;
using System.Collections.Generic;

namespace Shared.Printing.EPrint.Interfaces
{
    /// <summary>
    /// Documentos em Aberto - Incidencias de IVA do registo do cliente
    /// </summary>
    public class OpenDocuments
    {
        /// <summary>
        /// Nullable total and plan flag let a renderer tell a missing value apart from zero or
        /// false.
        /// </summary>
        public string documento { get; set; }
        public DateTime dataEmissao { get; set; }
        public DateTime dataVencimento { get; set; }
        public List<string> descricao { get; set; }
        public decimal? total { get; set; }
        public bool? planoPagamentos { get; set; }
    }
}
