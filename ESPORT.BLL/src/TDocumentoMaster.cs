/*
 * Serializable holder that wraps a single document-type record.
 */
using System;

namespace ESPORT.BLL
{
    [Serializable()]
    public class TDocumentoMaster
    {
        private DataModel.spotdocumentos _TDocumentos;

        public DataModel.spotdocumentos TDocumentos
        {
            get { return _TDocumentos; }
            set { _TDocumentos = value; }
        }
    }
}
