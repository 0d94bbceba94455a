/*
 * Downloads one document from the ERP service as base64 PDF text and decodes it into bytes on the
 * caller's object. Get builds a PDF64 request that carries the document id and token and posts it
 * inside the PDF-specific envelope. It reads the reply through an override of
 * GetResponseInnerBlock, which unwraps the ef_get_pdf_base64Return element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Erp.Data;
using Shared.Integration.Lorriria.Managers;

namespace Shared.Integration.Lorriria.Erp.Areas
{
    public class LorririaErpPDF64Area : LorririaErpBaseArea
    {
        public LorririaErpPDF64 Get(LorririaErpPDF64 doc, string tokenId)
        {
            LorririaErpPDF64 result = null;
            var filter = string.Empty;

            var filtersAux = new List<XElement>(); //empty filter

            //Create soap Envelope
            var soapEnvelopeXml = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();

            XDocument areaDocument = null;

            //Generate Soap request inner xml document
            if (doc.IdDoc >= 0)
            {
                areaDocument = CreateInputParam(doc.IdDoc, tokenId);
            }

            if (areaDocument != null)
            {
                LorririaSoapEnvelopeManager.AddErpGetPdfInnerBlock(soapEnvelopeXml, areaDocument.ToString());
                var soapResult = string.Empty;
                using (var wsConnection = new LorririaWSConnectionAdapter(Url))
                {
                    //Insert soap request insert soap envelope into web request
                    wsConnection.InsertSoapEnvelopeIntoWebRequest(soapEnvelopeXml);

                    //get result
                    soapResult = wsConnection.SubmitSoapRequest();
                }

                //Get inner response block
                var resposeBlock = GetResponseInnerBlock(soapResult);

                // On a valid reply, the doc that was passed in is filled and returned, so the
                // caller's instance is changed. On an invalid reply Get returns null and doc is
                // left as it was.
                if(IsValidResponse(resposeBlock))
                {
                    var dulpdf = resposeBlock.Descendants("DULPDF")?.FirstOrDefault();
                    doc.DULPDF = dulpdf?.Value;
                    // An empty or whitespace DULPDF leaves Bytes untouched. Malformed base64 makes
                    // Convert.FromBase64String throw a FormatException.
                    if (!string.IsNullOrWhiteSpace(doc.DULPDF)) {
                        doc.Bytes = Convert.FromBase64String(doc.DULPDF);
                    }
                    
                    result = doc;
                }

            }

            return result;
        }
     
        public override XElement GetResponseInnerBlock(string soapResult)
        {
            var docSoapResult = XDocument.Parse(soapResult);
            var retRest = docSoapResult.Descendants("ef_get_pdf_base64Return")?.FirstOrDefault();

            // The text of the return element is itself XML, so it is parsed a second time. If the
            // element is missing, XElement.Parse receives null and throws.
            return XElement.Parse(retRest?.Value);
        }
   
        public virtual XDocument CreateInputParam(int iddoc, string tokenId)
        {
            return new XDocument(new XElement(AREA,
                                 new XAttribute("tokenid", tokenId),
                                 new XElement("IDDOC", iddoc)));
        }

        public static readonly string AREA = "PDF64";
    }
     
}
