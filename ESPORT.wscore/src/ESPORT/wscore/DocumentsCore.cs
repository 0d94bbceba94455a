/*
 * Passes a document id and query parameters to a short-lived Documents business object and returns
 * its list.
 */
using ESPORT.BLLv3.Documents;
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class DocumentsCore
    {
        /// <summary>
        /// Retorna lista de documentos
        /// </summary>
        /// <param name="id"></param>
        public List<Document> Read(string id, DocumentInputParameters request)
        {
            List<Document> ret = null;
            using (Documents bll = new Documents())
            {
                // Unlike the other wrappers, the id is passed on as the raw string without
                // parsing.
                ret = bll.GetDocuments(id, request);
            }
            return ret;
        }
    }
}
