/*
 * Maps documents between the shared IDataDocument model and a remote XISConnect service, sending
 * each request through XISConnectManager.ConnectClient to a "document/..." path with the value 60
 * passed as the operation's time argument. Get, List, Insert and Update each offer a blocking form
 * and async forms, and all of them funnel into a Core method that either hands the worker to
 * AsyncHelper.RunSync or awaits it directly. Documents coming back get their derived fields filled
 * in: class from the DocType code, ContentID, parsed date and content name. Outgoing documents are
 * translated first, with dates formatted, content encoded as base64 and consents turned into
 * additional data. Find and Delete are not supported.
 */
using Shared.Integration.Common;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.XISConnect.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Integration.XISConnect.Integrators
{
    public partial class XISConnectDocumentIntegrator : IIntegrator<IDataDocument>
    {
		#region Get	

        public IDataDocument Get(string pKey)
        {
            // The sync branch of GetCoreAsync never awaits, so the task it returns has already
            // completed and GetResult only unwraps the value or rethrows the exception.
            return GetCoreAsync(true, pKey, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }
        public Task<IDataDocument> GetAsync(string pKey)
        {
            return GetCoreAsync(false, pKey, CancellationToken.None);
        }
        public Task<IDataDocument> GetAsync(string pKey, CancellationToken cancellationToken)
        {
            return GetCoreAsync(false, pKey, cancellationToken);
        }
        private async Task<IDataDocument> GetCoreAsync(bool sync, string pKey, CancellationToken cancellationToken)
        {
            IDataDocument result = null;
            if (sync)
            {
                // This branch calls no await, so the enclosing async method runs to completion on
                // the caller's thread before its task is returned.
                result = AsyncHelper.RunSync<IDataDocument>(delegate
                {
                    return GetDocumentAsync(pKey, cancellationToken);
                });
            }
            else
            {
                result = await GetDocumentAsync(pKey, cancellationToken).ConfigureAwait(false);
            }
            return result;
        }
        private async Task<IDataDocument> GetDocumentAsync(string pKey, CancellationToken cancellationToken)
        {
            XISConnectDocument result = null;
            // A Get request sends a container whose DataDocument is null, so the key travels only
            // in the path.
            var content = XISConnectManager.MakeHttpContent(new XISConnectDocumentContainer() { DataDocument = null });

            try
            {
                // For example, pKey "123" gives "document/123". A null pKey is joined as an empty
                // string, giving "document/".
                string pathAndQuery = string.Join("/", "document", pKey);
                result = await XISConnectManager.ConnectClient.OperationAsync<XISConnectDocument>(pathAndQuery, content, 60, cancellationToken);
                // A null response is passed straight back to the caller as null, with no derived
                // fields set.
                if (result != null)
                {
                    // These four fields are computed locally from the raw response fields and are
                    // not sent by the service. ContentID depends on Content and ExternalID already
                    // being present on the result.
                    result.DocumentType = ResolveToDocumentType(result.DocType);
                    result.ContentID = ResolveToXISConnectExternalID(result);
                    result.Date = ParseLocalDate(result.DateLocal);
                    result.ContentName = ParseContentName(result.Content);
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try, cancellation included, is rethrown as a plain
                // Exception carrying the original as its inner exception.
                throw new Exception("Erro. XISConnectContactInfoIntegrator. Get Document.", ex);
            }

            return result;
        }
        private DateTime? ParseLocalDate(string dateLocal)
        {
            if (!string.IsNullOrWhiteSpace(dateLocal))
            {
                // DateTime.TryParse uses the current culture. A text that doesn't parse gives null
                // instead of throwing, just as a blank one does.
                if (DateTime.TryParse(dateLocal, out DateTime date))
                {
                    return date;
                }
            }
            return null;
        }
        private string ResolveToXISConnectExternalID(XISConnectDocument result)
        {
            string xisConnectExternalID = null;
            // A value is produced only when ExternalID and Content.UUID are both non-blank.
            // Otherwise ContentID stays null.
            if (result != null && !string.IsNullOrWhiteSpace(result.ExternalID) && result.Content != null && !string.IsNullOrWhiteSpace(result.Content.UUID))
            {
                // For example, ExternalID "E1" and UUID "u9" give "E1&uuid=u9".
                xisConnectExternalID = string.Join("&uuid=", result.ExternalID, result.Content.UUID);
            }
            return xisConnectExternalID;
        }
		
		#endregion

		#region List

		public IEnumerable<IDataDocument> List(params string[] args)
        {
            return ListCoreAsync(true, CancellationToken.None, args).ConfigureAwait(false).GetAwaiter().GetResult();
        }
        public Task<IEnumerable<IDataDocument>> ListAsync(params string[] args)
        {
            return ListCoreAsync(false, CancellationToken.None, args);
        }
        public Task<IEnumerable<IDataDocument>> ListAsync(CancellationToken cancellationToken, params string[] args)
        {
            return ListCoreAsync(false, cancellationToken, args);
        }
        private async Task<IEnumerable<IDataDocument>> ListCoreAsync(bool sync, CancellationToken cancellationToken, params string[] args)
        {
            IEnumerable<IDataDocument> result = null;
            if (sync)
            {
                result = AsyncHelper.RunSync<IEnumerable<IDataDocument>>(delegate
                {
                    return ListDocumentAsync(cancellationToken, args);
                });
            }
            else
            {
                result = await ListDocumentAsync(cancellationToken, args).ConfigureAwait(false);
            }
            return result;
        }
        private async Task<IEnumerable<IDataDocument>> ListDocumentAsync(CancellationToken cancellationToken, params string[] args)
        {
            IEnumerable<XISConnectDocument> result = null;
            // args[0] is required as the entity id, and args[1], if present, is a raw DocType code
            // used as a filter. An empty args array throws IndexOutOfRangeException here, before
            // the try, so that exception is not wrapped.
            var content = XISConnectManager.MakeHttpContent(new XISConnectDocumentContainer() { DataDocument = new XISConnectDocument { EntityID = args[0], DocType = args.Length > 1 ? args[1] : null } });

            try
            {
                XISConnectDocumentList xisDocuments = null;
                // The list call always posts to "document/list", and the entity and type filter
                // travel in the body instead of the path.
                string pathAndQuery = string.Join("/", "document", "list");
                xisDocuments = await XISConnectManager.ConnectClient.OperationAsync<XISConnectDocumentList>(pathAndQuery, content, 60, cancellationToken);
                if (xisDocuments != null)
                {
                    // The items are changed in place, so the list that is returned holds the same
                    // enriched objects.
                    xisDocuments.Items.ForEach(document =>
                    {
                        document.DocumentType = ResolveToDocumentType(document.DocType);
                        document.ContentID = ResolveToXISConnectExternalID(document);
                        document.Date = ParseLocalDate(document.DateLocal);
                        document.ContentName = ParseContentName(document.Content);
                    });
                    // When the service returns nothing, result stays null instead of becoming an
                    // empty sequence.
                    result = xisDocuments.Items;
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectContactInfoIntegrator. List Document.", ex);
            }

            return result;
        }
        private string ParseContentName(XISConnectDocumentContent content)
        {
            // A document without content gets a null ContentName.
            return content?.Name;
        }
       

		#endregion

        #region Insert

		public IOperationResult Insert(IDataDocument item)
        {
            return InsertCoreAsync(true, item, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }
        public Task<IOperationResult> InsertAsync(IDataDocument item)
        {
            return InsertCoreAsync(false, item, CancellationToken.None);
        }

        public Task<IOperationResult> InsertAsync(IDataDocument item, CancellationToken cancellationToken)
        {
            return InsertCoreAsync(false, item, cancellationToken);
        }
        private async Task<IOperationResult> InsertCoreAsync(bool sync, IDataDocument item, CancellationToken cancellationToken)
        {
            IOperationResult result = null;
            if (sync)
            {
                result = AsyncHelper.RunSync<IOperationResult>(delegate
                {
                    return InsertDocumentAsync(item, cancellationToken);
                });
            }
            else
            {
                result = await InsertDocumentAsync(item, cancellationToken).ConfigureAwait(false);
            }
            return result;
        }
        private async Task<IOperationResult> InsertDocumentAsync(IDataDocument item, CancellationToken cancellationToken)
        {
            // The translation runs outside the try, so errors raised while building the request
            // reach the caller unwrapped. An example is a null ConsentValues.
            var auxItem = TranslateFieldsFromEsport(item);
            var content = XISConnectManager.MakeHttpContent(new XISConnectDocumentContainer() { DataDocument = auxItem });

            OperationResult result;
            try
            {

                string pathAndQuery = string.Join("/", "document", "add");
                // The reply is read as a raw string. Success and Result are both parsed out of
                // that same text by XISConnectManager, and Message keeps it unchanged.
                string xisResult = await XISConnectManager.ConnectClient.OperationAsync<string>(pathAndQuery, content, 60, cancellationToken);

                result = new OperationResult
                {
                    IsSuccess = XISConnectManager.ParseOperationResult(xisResult),
                    Message = xisResult,
                    Result = XISConnectManager.ParseStringResult(xisResult)
                };

            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectContactInfoIntegrator. Insert Document.", ex);
            }

            return result;
        }


		#endregion

		#region Update

		public IOperationResult Update(IDataDocument item)
        {
            return UpdateCoreAsync(true, item, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }
        public Task<IOperationResult> UpdateAsync(IDataDocument item)
        {
            return UpdateCoreAsync(false, item, CancellationToken.None);
        }

        public Task<IOperationResult> UpdateAsync(IDataDocument item, CancellationToken cancellationToken)
        {
            return UpdateCoreAsync(false, item, cancellationToken);
        }
        private async Task<IOperationResult> UpdateCoreAsync(bool sync, IDataDocument item, CancellationToken cancellationToken)
        {
            IOperationResult result = null;
            if (sync)
            {
                result = AsyncHelper.RunSync<IOperationResult>(delegate
                {
                    return UpdateDocumentAsync(item, cancellationToken);
                });
            }
            else
            {
                result = await UpdateDocumentAsync(item, cancellationToken).ConfigureAwait(false);
            }
            return result;
        }
        private async Task<IOperationResult> UpdateDocumentAsync(IDataDocument item, CancellationToken cancellationToken)
        {
            OperationResult result = null;

            // Update builds its request body exactly as Insert does, and only the path and the
            // success parser differ.
            var auxItem = TranslateFieldsFromEsport(item);
            var content = XISConnectManager.MakeHttpContent(new XISConnectDocumentContainer() { DataDocument = auxItem });

            try
            {

                string pathAndQuery = string.Join("/", "document", "update");
                string xisResult = await XISConnectManager.ConnectClient.OperationAsync<string>(pathAndQuery, content, 60, cancellationToken);

                // Success is judged by ParseUpdateOperationResult here, not by
                // ParseOperationResult as in Insert.
                result = new OperationResult
                {
                    IsSuccess = XISConnectManager.ParseUpdateOperationResult(xisResult),
                    Message = xisResult,
                    Result = XISConnectManager.ParseStringResult(xisResult)
                };

            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectContactInfoIntegrator. Update Document.", ex);
            }

            return result;
        }

		#endregion

		#region ***** Private Methods

		private XISConnectDocument TranslateFieldsFromEsport(IDataDocument item)
        {
            // Both dates are written as "yyyy-MM-dd", so any time of day is dropped, and a null
            // date stays null.
            var result = new XISConnectDocument
            {
                ID = item.ID,
                DocType = ResolveDocumentType(item.DocumentType),
                Number = item.Number,
                Description = item.Description,
                DateLocal = item.Date?.ToString("yyyy-MM-dd"),
                ExternalDateLocal = item.ExternalDate?.ToString("yyyy-MM-dd"),
                ExternalID = item.ExternalID,
                EntityID = item.EntityID,
                Content = TrySetContent(item),
                AdditionalData = FillConsentData(item.ConsentValues)
            };
            return result;
        }
        private List<XISConnectAdditionalData> FillConsentData(IEnumerable<IDataConsent> consentValues)
        {
            // Each consent becomes one name/value pair: Title goes to Name, and the boolean
            // becomes "Sim" for true or "Não" for false. An empty sequence yields an empty list,
            // and a null one makes Select throw ArgumentNullException.
            return consentValues.Select(item => new XISConnectAdditionalData { Name = item.Title, Value = (item.Value ? "Sim" : "Não") }).ToList();
        }
        /// <summary>
        /// Converts the shared class to the service's code. This is the inverse of
        /// ResolveToDocumentType for the four mapped classes.
        /// </summary>
        private string ResolveDocumentType(DocumentClass documentType)
        {
            string xisDocumentType = null;
            switch (documentType)
            {
                case DocumentClass.Contract:
                    xisDocumentType = "FI";
                    break;
                case DocumentClass.SDD:
                    xisDocumentType = "ADD";
                    break;
                case DocumentClass.ParQ:
                    xisDocumentType = "PAR-Q";
                    break;
                case DocumentClass.Consents:
                    xisDocumentType = "RGPD_CE";
                    break;
                default:
                    // Any class without its own case is sent as "FI", the same code as Contract.
                    xisDocumentType = "FI";
                    break;
            }
            return xisDocumentType;
        }
        private DocumentClass ResolveToDocumentType(string docType)
        {
            // Contract is the fallback, so a null or unknown code is read back as Contract. An
            // unmapped class therefore round-trips as Contract through "FI".
            DocumentClass documentClass = DocumentClass.Contract;
            switch (docType)
            {
                case "FI":
                    documentClass = DocumentClass.Contract;
                    break;
                case "ADD":
                    documentClass = DocumentClass.SDD;
                    break;
                case "PAR-Q":
                    documentClass = DocumentClass.ParQ;
                    break;
                case "RGPD_CE":
                    documentClass = DocumentClass.Consents;
                    break;
                default:
                    break;
            }
            return documentClass;
        }
        /// <summary>
        /// Builds the content payload and returns null when there is nothing to send.
        /// </summary>
        private XISConnectDocumentContent TrySetContent(IDataDocument item)
        {
            XISConnectDocumentContent result = null;
            // ContentBase64 takes priority over ContentBytes. An empty string counts as absent, so
            // the bytes are then used instead.
            if (!string.IsNullOrEmpty(item.ContentBase64))
            {
                result = new XISConnectDocumentContent
                {
                    ContentBase64 = item.ContentBase64,
                    Name = item.ContentName,
                    Description = item.Description
                };
            }
            else
            {
                // An empty byte array still produces a content object whose ContentBase64 is an
                // empty string.
                if (item.ContentBytes != null)
                {
                    result = new XISConnectDocumentContent
                    {
                        Name = item.ContentName,
                        Description = item.Description
                    };

                    try
                    {
                        result.ContentBase64 = Convert.ToBase64String(item.ContentBytes);
                    }
                    catch (Exception)
                    {
                        // If encoding fails, the content is dropped completely instead of being
                        // sent without data.
                        result = null;
                    }
                }
            }
            return result;
        }

		#endregion
	
        /// <summary>
        /// Find and Delete are not supported by this integrator, and calling either of them throws
        /// NotSupportedException.
        /// </summary>
        public IDataDocument Find(params string[] args)
        {
            throw new NotSupportedException();
        }

        public IDataDocument Find(IDataDocument item)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Delete(IDataDocument item)
        {
            throw new NotSupportedException();
        }
    }
}
