/*
 * Declares part of a partial PDF generator whose one shown method hands a list of documents to the
 * fuller ImprimeDocumentos overload, adding the receipt flag.
 */
using System;
using System.Collections.Generic;
using ESPORT.DataModel;
using dbAutoTrack.PDFWriter;
using ESPORT.Resources;
using ESPORT.Enums;

namespace ESPORT.BLL
{
    [Serializable]
    public partial class PdfGenerator
    {
        /// <summary>
        /// PostScript points per centimetre: 72 points per inch divided by 2.54 centimetres per
        /// inch, so 2 cm converts to about 56.69 points.
        /// </summary>
        private const float PSPoint_CM = 28.346457f;
        private int PSPoint = 1800;

        private int _index = 1;

        public PdfGenerator() { }

        /// <summary>
        /// Returns the list produced by the full overload as is, without copying or checking it.
        /// </summary>
        public List<string> ImprimeDocumentos(string NomeUtilizador, List<MasterDocumento> Documentos, 
            string AppCertNumber, string MBLogoPath, string ImgAnuladoPath, string EntidadeMB, empresa company, 
            string title = null, string filePath = null)
        {
            // Passes _talao false, so the document's layout decides between receipt and page; every
            // other argument is forwarded unchanged, including null title and filePath.
            return ImprimeDocumentos(
                    NomeUtilizador, Documentos,
                    AppCertNumber,
                    MBLogoPath: MBLogoPath,
                    ImgAnuladoPath: ImgAnuladoPath,
                    EntidadeMB: EntidadeMB,
                    _talao: false,
                    company: company,
                    title: title,
                    filePath: filePath);
        }
    }
}
