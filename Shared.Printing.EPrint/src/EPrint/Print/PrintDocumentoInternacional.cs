using Shared.Printing.EPrint.Interfaces;

namespace Shared.Printing.EPrint.Print
{
    /// <summary>
    /// Representa a impressão dos documentos com destino o estranjeiro.
    /// </summary>
    public static class PrintDocumentoInternacional
    {
        /// <summary>
        /// Esta função tem como principal funcionalidade imprimir a Guia de Transporte de Documentos, que não são tratados pela AP, 
        /// com destino para o estrangeiro.
        /// </summary>
        /// <param name="_softwareOrigem">Identifica o programa onde vai ser usado a função.</param>
        /// <param name="_companyLogo">Referência para o logo da empresa.</param>
        /// <param name="_savePath">Identifica o caminho para guardar o ficheiro em formato PDF, se não existir nenhum caminho ele ira ser guardado no sitio default.</param>
        /// <param name="_documentos">Documentos a imprimir na guia.</param>
        /// <returns>
        /// Esta função devolve a Guia de Transporte de Documentos (Não tratados pela AP), para emissão por parte do cliente.
        /// </returns>
        /// <param name="_result">Identifica o tipo de retorno desejado. Interface</param>
        public static object PrintDocumento(string _softwareOrigem, System.Drawing.Image _companyLogo, string _savePath, string _documentos, ResultType _result)
        {
            // A new PrintInternacional is built on every call, so no state carries over between
            // slips; the origin software, logo and save folder apply only to this print.
            PrintInternacional printInternacional = new PrintInternacional(_softwareOrigem, _companyLogo, _savePath);
            // The return is typed object because its actual form depends on _result; callers must
            // cast it to whatever that ResultType yields.
            return printInternacional.PrintDocument(_documentos, _result);
        }
    }
}
