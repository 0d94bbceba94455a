using System.Collections.Generic;
using System.Drawing;
using Shared.Printing.EPrint.Interfaces;

namespace Shared.Printing.EPrint.Print
{
    /// <summary>
    /// Routes a print request to the layout class that matches the chosen document type. Every
    /// branch receives the same origin, logo, save path, document data and result type.
    /// </summary>
    public static class PrintDocument
    {
        /// <summary>
        /// Imprime um documento, conforme o tipo escolhido. A chamada desta operação tem que ser de acordo 
        /// com os modelos que definimos de acordo com um determinado tipo
        /// </summary>
        /// <param name="_softwareOrigem">Define o nome do documento para poder efetuar o debug nos logs de acordo com o Software que chamou o webService</param>
        /// <param name="_companyLogo">Contém o logotipo da empresa</param>
        /// <param name="_savePath">Contém o caminho para gravar o ficheiro na máquina</param>
        /// <param name="_documentos">Contém uma lista de objectos do tipo Header, que o utilizador terá que definir</param>
        /// <param name="_documentType">Tipo de Documento conforme o que está definido no sistema como Predefinido, de modo a que os nossos documentos sejam devidamente apresentados</param>
        /// <param name="_resultType">Tipo de resultado, define se pretende retornar o documento em base64 ou um XML</param>
        /// <param name="_txModel">Modelo do Documento TX_Personalizado. Contém o modelo de um documento TXTextControl para deste modo, caso a pessoa faça um documento personalizado se possa criar os documentos de modo a que cada loja tenha o documento com os dados a aparecerem no local certo (opcional)</param>
        /// <param name="_html">Modelo de documento do tipo HTML, que um utilizador teria construído de modo a criar um documento para imprimir em A4. Terá que ser construído de modo a que existam as tags que permitam depois construir o documento http://www.websiteoutsourcing.com/html-invoice-generator/ (opcional)</param>
        /// <param name="_QRCodeTop">Define se o QRCode aparece no Topo do Documento</param>
        /// <param name="_bottomLogo">Rodapé do documento (opcional)</param>
        /// <returns>Retorna um objecto, que pode ser do tipo string ou do tipo byte[], sendo que a string tanto pode retornar um Base64 como um Texto</returns>
        public static object Print(string _softwareOrigem, Image _companyLogo, string _savePath, string _documentos, DocumentType _documentType, ResultType _resultType, string _html = null, byte[] _txModel = null, bool _QRCodeTop = false, Image _bottomLogo = null, List<Header> document = null)
        {
            // This stays null when no case matches, so an unlisted DocumentType returns null
            // instead of throwing. Callers must check for null before casting to string or byte[].
            object oRetorno = null;

            // De modo a permitir imprimir um documento, neste caso com os modelos que trabalhamos para imprimir
            switch (_documentType)
            {
                // Modelo Predefinido
                case DocumentType.Predefinido:
                    // The default template ignores _html, _txModel, _QRCodeTop and _bottomLogo, so
                    // passing them here has no effect.
                    oRetorno = PrintDocumentoClassico.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType);
                    break;

                // Modelo A5
                case DocumentType.ClassicoA5:
                    oRetorno = PrintDocumentoA5.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType);
                    break;
                // Modelo Empresarial
                case DocumentType.Empresarial:
                    oRetorno = PrintDocumentoEmpresarial.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType);
                    break;

                // Modelo Internacional
                case DocumentType.Internacional:
                    oRetorno = PrintDocumentoInternacional.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType);
                    break;

                // Modelo Profissional
                case DocumentType.Profissional:
                    oRetorno = PrintDocumentoProfissional.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType);
                    break;

                // Modelo Talão 60mm
                case DocumentType.Talao60mm:
                    // Only the thermal receipt widths and the Galtalor receipt take _QRCodeTop.
                    // For A4, A5 and the other page layouts the flag is dropped.
                    oRetorno = PrintDocumentoTalao60mm.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType, _QRCodeTop);
                    break;

                // Modelo Talão 75mm
                case DocumentType.Talao75mm:
                    oRetorno = PrintDocumentoTalao75mm.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType, _QRCodeTop);
                    break;

                // Modelo Talão 80mm
                case DocumentType.Talao80mm:
                    oRetorno = PrintDocumentoTalao80mm.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType, _QRCodeTop);
                    break;
                    
                // Modelo Personalizado (TX_Personalizado)
                case DocumentType.Personalizado:
                    // Only the custom layouts use _html and _txModel. Both default to null, so a
                    // caller choosing this type must supply the template it needs.
                    oRetorno = PrintDocumentoPersonalizado.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _html, _txModel, _resultType);
                    break;

                // Modelo ClassicoTalao GaltaLor
                case DocumentType.ClassicoTalaoGaltaLor:
                    oRetorno = PrintDocumentoTalaoGaltalor.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType, _QRCodeTop);
                    break;

                // Modelo ClassicoA4 GaltaLor
                case DocumentType.ClassicoA4Galtalor:
                    oRetorno = PrintDocumentoA4Galtalor.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType);
                    break;

                // Modelo ClassicoA5 GaltaLor
                case DocumentType.ClassicoA5Galtalor:
                    oRetorno = PrintDocumentoA5Galtalor.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _resultType);
                    break;

                // Modelo PDF: the HTML model (or the free model, "--FREE_MODEL") as the PDF's bytes
                case DocumentType.PDF:
                    oRetorno = PrintDocumentoPersonalizado.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _html, _txModel, ResultType.ByteArray);
                    break;

                // Modelo OutrosModelos; Voucher: the voucher's JSON merged into its TX template
                case DocumentType.OutrosModelos:
                case DocumentType.Voucher:
                    // This passes the same arguments in the same order as Personalizado. Keep the
                    // two calls aligned if either signature changes.
                    oRetorno = PrintDocumentoOutrosModelos.PrintDocumento(_softwareOrigem, _companyLogo, _savePath, _documentos, _html, _txModel, _resultType);
                    break;
            }
            // The value is a string or a byte[] depending on _resultType and the chosen layout.
            // _bottomLogo and the document list are accepted by this method but no branch passes
            // them on.
            return oRetorno;
        }
    }
}
