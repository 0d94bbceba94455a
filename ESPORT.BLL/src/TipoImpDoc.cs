using ESPORT.DataModel;
using System.Collections.Generic;

namespace ESPORT.BLL
{
    /// <summary>
    /// Define um documento conforme a configuração armazenada em GesPortugal.
    /// </summary>
    [System.Serializable]
    public class TipoImpDoc
    {
        /// <summary>
        /// Código da empresa ao qual o documento pertence.
        /// </summary>
        public int CodEmpresa { get; set; }
        /// <summary>
        /// Código do centro ao qual o documento pertence.
        /// </summary>
        public string CodCentro { get; set; }
        /// <summary>
        /// Código do tipo de documento.
        /// </summary>
        public string CodTDoc { get; set; }
        /// <summary>
        /// Indica se o documento pode ser impresso na impressão rápida
        /// </summary>
        public bool ImpressaoRapida { get; set; }
        /// <summary>
        /// Layout de impressão do documento.
        /// </summary>
        public short Layout { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TipoImpDoc(int _CodEmpresa, string _CodCentro, string _CodTDoc, bool _ImpressaoRapida, short _Layout)
        {
            // Constructor arguments are copied as given; none are checked, so a null centre or
            // type code is stored as is.
            CodEmpresa = _CodEmpresa;
            CodCentro = _CodCentro;
            CodTDoc = _CodTDoc;
            ImpressaoRapida = _ImpressaoRapida;
            Layout = _Layout;
        }

        /// <summary>
        /// Builds one TipoImpDoc per row, in input order. A null quick-print flag becomes false and
        /// a null layout becomes layout 1, so every row yields an entry.
        /// </summary>
        public static List<TipoImpDoc> CreateList(List<spotdocumentos> LstTDoc)
        {
            List<TipoImpDoc> TipoImpDocs = new List<TipoImpDoc>();

            foreach (var TDoc in LstTDoc)
            {
                TipoImpDoc tipoimp = new TipoImpDoc(TDoc.tdo_empid, TDoc.tdo_deleg, TDoc.tdo_codtd, TDoc.tdo_impressaorapida.GetValueOrDefault(false), TDoc.tdo_layout.GetValueOrDefault(1));

                TipoImpDocs.Add(tipoimp);
            }

            return TipoImpDocs;
        }

    }
}
