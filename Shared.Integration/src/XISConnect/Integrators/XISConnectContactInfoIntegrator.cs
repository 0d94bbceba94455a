/*
 * Provides contact-info CRUD over the shared XISConnect HTTP client. Each public operation has a
 * blocking form and two task forms. All of them go through a *CoreAsync method whose sync flag
 * either passes the matching private *ContactInfoAsync worker to AsyncHelper.RunSync or awaits it
 * directly. Each worker builds an XML body and POSTs it through XISConnectManager.ConnectClient to
 * a contactinfo path. It turns the reply into an entity, a sequence or an OperationResult whose
 * success flag comes from keyword checks in XISConnectManager. Exceptions raised inside a worker's
 * try block are rethrown as a plain Exception with an operation-specific message and the original
 * as InnerException.
 */
using Shared.Integration.Common;
using Shared.Integration.Interfaces; 
using Shared.Integration.XISConnect.Data;
using System;
using System.Collections.Generic; 
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Integration.XISConnect.Integrators
{
    /// <summary>
    /// The class has no fields, so every instance shares only the process-wide client behind
    /// XISConnectManager.ConnectClient.
    /// </summary>
    public class XISConnectContactInfoIntegrator : IIntegrator<XISConnectContactInfo>
    {
        /// <summary>
        /// Blocks the caller until the request ends; GetAwaiter().GetResult() rethrows the wrapped
        /// Exception itself rather than an AggregateException.
        /// </summary>
        public XISConnectContactInfo Get(string pKey)
        {
            return GetCoreAsync(true, pKey, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<XISConnectContactInfo> GetAsync(string pKey)
        {
            return GetCoreAsync(false, pKey, CancellationToken.None);
        }

        public Task<XISConnectContactInfo> GetAsync(string pKey, CancellationToken cancellationToken)
        {
            return GetCoreAsync(false, pKey, cancellationToken);
        }

        /// <summary>
        /// The sync flag only chooses how the worker is driven: true hands it to
        /// AsyncHelper.RunSync, false awaits it with ConfigureAwait(false) so the continuation does
        /// not need the caller's context.
        /// </summary>
        async Task<XISConnectContactInfo> GetCoreAsync(bool sync, string pKey, CancellationToken cancellationToken)
        {
            return sync ? AsyncHelper.RunSync<XISConnectContactInfo>(() => GetContactInfoAsync(pKey, cancellationToken))
                        : await GetContactInfoAsync(pKey, cancellationToken).ConfigureAwait(false);
        }

        async Task<XISConnectContactInfo> GetContactInfoAsync(string pKey, CancellationToken cancellationToken)
        {
            XISConnectContactInfo result = null;
            // Reads are sent as POSTs too, so a body is still built; here it is a container whose
            // ContactInfo is null.
            HttpContent content = XISConnectManager.MakeHttpContent(new XISConnectContactInfoContainer() { ContactInfo = null });
            try
            {
                // string.Join treats a null element as empty, so pKey "A7" gives "contactinfo/A7"
                // and a null pKey gives "contactinfo/"; the key is not URL-encoded.
                string path = string.Join("/", "contactinfo", pKey);
                // The reply is deserialized from XML into XISConnectContactInfo; if the caller's
                // token cancels the request while it is in flight, the client returns default and
                // this method returns null instead of throwing.
                result = await XISConnectManager.ConnectClient.OperationAsync<XISConnectContactInfo>(path, content,
                                                                                cancellationToken: cancellationToken);
            }
            catch (Exception ex)
            {
                // After wrapping, callers see only Exception, including for cancellation before
                // sending, and must inspect InnerException to tell causes apart.
                throw new Exception("Erro. XISConnectContactInfoIntegrator. Get ContactInfo.", ex);
            }

            return result;
        }

        public IOperationResult Insert(XISConnectContactInfo item)
        {
            return InsertCoreAsync(true, item, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IOperationResult> InsertAsync(XISConnectContactInfo contactInfo   )
        {
            return InsertCoreAsync(false, contactInfo, CancellationToken.None);
        }

        public Task<IOperationResult> InsertAsync(XISConnectContactInfo contactInfo, CancellationToken cancellationToken)
        {
            return InsertCoreAsync(false, contactInfo, cancellationToken);
        }

        async Task<IOperationResult> InsertCoreAsync(bool sync, XISConnectContactInfo contactInfo, CancellationToken cancellationToken)
        {
            return sync ? AsyncHelper.RunSync(() => InsertContactInfoAsync(contactInfo, cancellationToken))
                        : await InsertContactInfoAsync(contactInfo, cancellationToken).ConfigureAwait(false);
        }

        async Task<IOperationResult> InsertContactInfoAsync(XISConnectContactInfo contactInfo, CancellationToken cancellationToken)
        {
            OperationResult result = null;
            // The entity is wrapped in XISConnectContactInfoContainer and serialized to UTF-8 XML,
            // the same shape MakeHttpContent produces.
            HttpContent content = new StringContent(XISConnectManager.Serialize<XISConnectContactInfoContainer>(new XISConnectContactInfoContainer() { ContactInfo = contactInfo }),
                                                    Encoding.UTF8, "application/xml");
            try
            {
                // Reading the reply as a string keeps the server's raw text, so it can be both
                // stored as Message and keyword-parsed.
                string responseData = await XISConnectManager.ConnectClient.OperationAsync<string>("contactinfo/add", content,
                                                                                cancellationToken: cancellationToken);
                // Success needs both "INFO" and "sucesso" in the reply. Result is the last
                // space-separated token with quotes, dots and spaces trimmed, so a reply ending
                // "... 'A12'." yields "A12". Result is computed whether or not IsSuccess is true.
                result = new OperationResult()
                {
                    IsSuccess = XISConnectManager.ParseOperationResult(responseData),
                    Message = responseData,
                    Result = XISConnectManager.ParseStringResult(responseData)
                };
            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectContactInfoIntegrator. Insert ContactInfo.", ex);
            }
            return result;
        }

        public IOperationResult Update(XISConnectContactInfo item)
        {
            return UpdateCoreAsync(true, item, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IOperationResult> UpdateAsync(XISConnectContactInfo contactInfo  )
        {
            return UpdateCoreAsync(false, contactInfo, CancellationToken.None);
        }

        public Task<IOperationResult> UpdateAsync(XISConnectContactInfo contactInfo, CancellationToken cancellationToken)
        {
            return UpdateCoreAsync(false, contactInfo, cancellationToken);
        }

        async Task<IOperationResult> UpdateCoreAsync(bool sync, XISConnectContactInfo contactInfo, CancellationToken cancellationToken)
        {
            return sync ? AsyncHelper.RunSync(() => UpdateContactInfoAsync(contactInfo, cancellationToken))
                        : await UpdateContactInfoAsync(contactInfo, cancellationToken).ConfigureAwait(false);
        }

        async Task<IOperationResult> UpdateContactInfoAsync(XISConnectContactInfo contactInfo, CancellationToken cancellationToken)
        {
            OperationResult result = null;
            // Same body shape as insert, sent to "contactinfo/update".
            HttpContent content = new StringContent(XISConnectManager.Serialize<XISConnectContactInfoContainer>(new XISConnectContactInfoContainer() { ContactInfo = contactInfo }),
                                                 Encoding.UTF8, "application/xml");
            try
            {
                string responseData = await XISConnectManager.ConnectClient.OperationAsync<string>("contactinfo/update", content,
                                                                                cancellationToken: cancellationToken);
                // Update success also requires "atualizado" in the reply, and no Result value is
                // extracted.
                result = new OperationResult()
                {
                    IsSuccess = XISConnectManager.ParseUpdateOperationResult(responseData),
                    Message = responseData
                };
            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectContactInfoIntegrator. Update ContactInfo.", ex);
            }
            return result;

        }

        public IEnumerable<XISConnectContactInfo> List(params string[] args)
        {
            return ListCoreAsync(true, CancellationToken.None, args).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IEnumerable<XISConnectContactInfo>> ListAsync(params string[] args)
        {
            return ListCoreAsync(false, CancellationToken.None, args);
        }

        public Task<IEnumerable<XISConnectContactInfo>> ListAsync(CancellationToken cancellationToken, params string[] args)
        {
            return ListCoreAsync(false, cancellationToken, args);
        }

        async Task<IEnumerable<XISConnectContactInfo>> ListCoreAsync(bool sync, CancellationToken cancellationToken, params string[] args)
        {
            return sync ? AsyncHelper.RunSync(() => ListContactInfoAsync(cancellationToken, args))
                        : await ListContactInfoAsync(cancellationToken, args).ConfigureAwait(false);
        }

        async Task<IEnumerable<XISConnectContactInfo>> ListContactInfoAsync(CancellationToken cancellationToken, params string[] args)
        {
            IEnumerable<XISConnectContactInfo> result = null;
            // Only args[0] is read, as the EntityID filter. An empty args array throws
            // IndexOutOfRangeException here, before the try, so it is not wrapped like request
            // errors.
            HttpContent content = new StringContent(XISConnectManager.Serialize<XISConnectContactInfoContainer>(new XISConnectContactInfoContainer()
            {
                ContactInfo = new XISConnectContactInfo() { EntityID = args[0] }
            }),
                                                 Encoding.UTF8, "application/xml");
            try
            {
                XISConnectContactInfoList response = null;
                response = await XISConnectManager.ConnectClient.OperationAsync<XISConnectContactInfoList>("contactinfo/list", content,
                                                                                cancellationToken: cancellationToken);
                // A null reply, from caller cancellation, leaves result null rather than an empty
                // sequence, so callers must check for null.
                if (response != null)
                {
                    result = response.Items;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectContactInfoIntegrator. List ContactInfoAsync.", ex);
            }
            return result;

        }

        public IOperationResult Delete(XISConnectContactInfo item)
        {
            return DeleteCoreAsync(true, item, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IOperationResult> DeleteAsync(XISConnectContactInfo item)
        {
            return DeleteCoreAsync(false, item, CancellationToken.None);
        }

        public Task<IOperationResult> DeleteAsync(XISConnectContactInfo item, CancellationToken cancellationToken)
        {
            return DeleteCoreAsync(false, item, cancellationToken);
        }

        async Task<IOperationResult> DeleteCoreAsync(bool sync, XISConnectContactInfo item, CancellationToken cancellationToken)
        {
            return sync ? AsyncHelper.RunSync(() => DeleteContactInfoAsync(item, cancellationToken))
                        : await DeleteContactInfoAsync(item, cancellationToken).ConfigureAwait(false);
        }

        async Task<IOperationResult> DeleteContactInfoAsync(XISConnectContactInfo item, CancellationToken cancellationToken)
        {
            OperationResult result = null;
            // As in Get, the body is an empty container and the key travels in the path: item.Key
            // "A7" posts to "contactinfo/remove/A7".
            HttpContent content = XISConnectManager.MakeHttpContent(new XISConnectContactInfoContainer() { ContactInfo = null });
            try
            {
                // A null item fails on item.Key inside the try, so it surfaces as the wrapped
                // delete Exception.
                string path = string.Join("/", "contactinfo", "remove", item.Key);
                string responseData = await XISConnectManager.ConnectClient.OperationAsync<string>(path, content,
                                                                                cancellationToken: cancellationToken);
                // Removal counts as successful only when the reply also contains "removido".
                result = new OperationResult()
                {
                    IsSuccess = XISConnectManager.ParseRemoveOperationResult(responseData),
                    Message = responseData
                };
            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectContactInfoIntegrator. Delete ContactInfo.", ex);
            }
            return result;
        }

        /// <summary>
        /// Both Find overloads exist only to satisfy IIntegrator and always throw
        /// NotSupportedException.
        /// </summary>
        public XISConnectContactInfo Find(params string[] args)
        {
            throw new NotSupportedException();
        }

        public XISConnectContactInfo Find(XISConnectContactInfo item)
        {
            throw new NotSupportedException();
        }
    }
}
