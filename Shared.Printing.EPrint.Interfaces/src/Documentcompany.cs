namespace Shared.Printing.EPrint.Interfaces
{
    /// <summary>
    /// Company identity block printed on every document; all fields are optional strings except
    /// capitalSocialEmpresa, which is null when not set.
    /// </summary>
    public class Documentcompany
    {
        /// <summary>
        /// Sigla para melhor identação da empresa
        /// </summary>
        public string siglaEmpresa { get; set; }
        /// <summary>
        /// Nome da empresa atual
        /// </summary>
        public string nomeEmpresa { get; set; }
        /// <summary>
        /// Morada da empresa atual
        /// </summary>
        public string moradaEmpresa { get; set; }
        /// <summary>
        /// Telefone 1 da empresa atual
        /// </summary>
        public string telefone1Empresa { get; set; }
        /// <summary>
        /// Telefone 1 da empresa atual
        /// </summary>
        public string telefone1Info { get; set; }
        /// <summary>
        /// Fax da empresa atual
        /// </summary>
        public string faxEmpresa { get; set; }
        /// <summary>
        /// Localidade da empresa atual
        /// </summary>
        public string localidadeEmpresa { get; set; }
        /// <summary>
        /// Codigo Postal da empresa atual
        /// </summary>
        public string codigoPostalEmpresa { get; set; }
        /// <summary>
        /// Email da empresa atual
        /// </summary>
        public string eMailEmpresa { get; set; }
        /// <summary>
        /// WebSite da empresa atual
        /// </summary>
        public string webSiteEmpresa { get; set; }
        /// <summary>
        /// Nif da empresa atual
        /// </summary>
        public string nifEmpresa { get; set; }
        /// <summary>
        /// Split counterpart of nifEmpresa: the country code kept apart from the number, as on the
        /// client record.
        /// </summary>
        public string nifPais { get; set; }
        /// <summary>
        /// Number part only, without the country prefix carried in nifPais.
        /// </summary>
        public string nifNumero { get; set; }
        /// <summary>
        /// Moeda da empresa atual
        /// </summary>
        public string moedaEmpresa { get; set; }
        /// <summary>
        /// Cidade da empresa atual
        /// </summary>
        public string cidadeEmpresa { get; set; }
        /// <summary>
        /// Pais da empresa
        /// </summary>
        public string paisEmpresa { get; set; }
        /// <summary>
        /// Cidade da Conservatória
        /// </summary>
        public string cidadeConservatoriaEmpresa { get; set; }
        /// <summary>
        /// Numero da Conservatória
        /// </summary>
        public string numeroConservatoriaEmpresa { get; set; }
        /// <summary>
        /// Capital Social Empresa
        /// </summary>
        public decimal? capitalSocialEmpresa { get; set; }
    }
}
