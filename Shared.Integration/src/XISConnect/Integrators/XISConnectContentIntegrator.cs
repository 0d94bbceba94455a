/*
 * Fetches a document's raw bytes through the shared XISConnect client and returns them as an
 * IDataContent. Get and its two async forms use the same sync/async dispatch as the contact-info
 * integrator: a sync flag chooses between AsyncHelper.RunSync and a plain await of
 * GetContentAsync. Every other IIntegrator member throws NotSupportedException.
 */
using Shared.Integration.Common;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.XISConnect.Data;
using System;
using System.Collections.Generic; 
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Integration.XISConnect.Integrators
{
    public class XISConnectContentIntegrator : IIntegrator<IDataContent>
    {
        public IDataContent Get(string pKey)
        {
            return GetCoreAsync(true, pKey, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IDataContent> GetAsync(string pKey)
        {
            return GetCoreAsync(false, pKey, CancellationToken.None);
        }

        public Task<IDataContent> GetAsync(string pKey, CancellationToken cancellationToken)
        {
            return GetCoreAsync(false, pKey, cancellationToken);
        }

        async Task<IDataContent> GetCoreAsync(bool sync, string pKey, CancellationToken cancellationToken)
        {
            return sync ? AsyncHelper.RunSync(() => GetContentAsync(pKey, cancellationToken))
                        : await GetContentAsync(pKey, cancellationToken).ConfigureAwait(false);
        }

        async Task<IDataContent> GetContentAsync(string pKey, CancellationToken cancellationToken)
        {
            IDataContent result = null;
            // The request is a POST with an empty XISConnectDocumentContainer body; only the query
            // string identifies the document.
            HttpContent content = XISConnectManager.MakeHttpContent(new XISConnectDocumentContainer() { DataDocument = null });
            try
            {
                // pKey "42" gives "document/getdocumentcontent?pKey=42"; the key is inserted
                // as-is, without URL encoding.
                string path = String.Format("{0}?pKey={1}", string.Join("/", "document", "getdocumentcontent"), pKey);
                // Asking for byte[] makes the client return the body unparsed rather than
                // deserializing XML.
                byte[] resultBytes = await XISConnectManager.ConnectClient.OperationAsync<byte[]>(path, content,
                                                                                cancellationToken: cancellationToken);
                // A null array, from caller cancellation during the request, makes this return
                // null rather than a content object with no bytes.
                if (resultBytes != null)
                {
                    result = new XISConnectDocumentContent()
                    {
                        ContentBytes = resultBytes
                    };
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectContactInfoIntegrator. Get Document.", ex);
            }

            return result;
        }

        /// <summary>
        /// Only reads are supported, so inserts, listing, updates, deletes and lookups all throw.
        /// </summary>
        public IOperationResult Insert(IDataContent item)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IDataContent> List(params string[] args)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Update(IDataContent item)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Delete(IDataContent item)
        {
            throw new NotSupportedException();
        }

        public IDataContent Find(params string[] args)
        {
            throw new NotSupportedException();
        }

        public IDataContent Find(IDataContent item)
        {
            throw new NotSupportedException();
        }
    }
}
