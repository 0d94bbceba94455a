/*
 * Sends messages, submits message batches, reads statistics and reads or sets blacklist policies
 * by calling named remote operations on one ComHttpClient shared by every ComBox instance. The
 * client is built once, in the static constructor, from three configuration settings. Each public
 * operation has a blocking form and async forms, and most of them go through a private Core method
 * that either blocks on the async worker via AsyncHelper.RunSync or awaits it. Each worker wraps
 * its arguments in an anonymous payload and calls OperationAsync with an operation name and a
 * timeout value. Send, submit and statistics failures surface as ComBoxOperationException, while
 * policy failures are written to the console and come back as null.
 */
using eCom.DataContracts;
using eCom.Interfaces;
using eComWCF.Client;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace eComBox {
    public class ComBox {
        #region Private fields

        /// <summary>
        /// Static and readonly, so every ComBox instance and every thread calling into it uses this
        /// one client.
        /// </summary>
        private static readonly ComHttpClient comHttpClient;

        #endregion Private fields

        #region Static Ctor

        /// <summary>
        /// Runs once, before the first use of ComBox; if StartComWebClient throws, the runtime
        /// raises TypeInitializationException and every later use of the type fails the same way.
        /// </summary>
        static ComBox( ) {
            comHttpClient = StartComWebClient();
        }

        #endregion Static Ctor

        #region Public methods

        /// <summary>
        /// Only packs the three values into a ComWebAttachment; the content is stored as the Base64
        /// string given, with no check or decoding.
        /// </summary>
        public ComWebAttachment CreateAttachment(string contentBase64, string fileName, string mimeType) {
            return new ComWebAttachment() {
                AttachmentBase64 = contentBase64, Name = fileName, MimeType = mimeType
            };
        }

        /// <summary>
        /// Builds the DTO without validation; messagetype is widened to int and cast to
        /// ComMessageType, so a value with no matching enum member is still stored, and esclass
        /// lands in ComClass.
        /// </summary>
        public ComWebMessage CreateMessage(string from, string to, string subject, string body, int esclass, short messagetype, string id,
                 string groupId, int esid, int consId, int prodId, double price, string startDate, string endDate, string startHour,
                 string endHour, int priority, List<ComWebAttachment> attachments, string empPais, string empNIF, string userID, string userName, string entityType, string entityID, int empId = 0) {
            return new ComWebMessage() {
                MessageType = (ComMessageType)(int)messagetype, ID = id, GroupID = groupId, From = from, To = to, Subject = subject, Body = body, EmpPais = empPais, EmpNIF = empNIF, EmpID = empId, ProdID = prodId, Price = price
                , ComClass = esclass, Priority = priority, StartHour = startHour, EndHour = endHour, WebAttachments = attachments, StartDate = startDate, EndDate = endDate, EsID = esid, ConsID = consId, UserID = userID, UserName = userName, EntityType = entityType, EntityID = entityID
            };
        }

        /// <summary>
        /// With sync true the Core method takes the RunSync branch and blocks there, so it never
        /// awaits and the task it returns is already complete when GetResult reads it.
        /// </summary>
        public Boolean SendMessage(ComWebMessage webMessage) => SendMessageCoreAsync(sync: true, webMessage, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();

        public Task<Boolean> SendMessageAsync(ComWebMessage webMessage) => SendMessageAsync(webMessage, CancellationToken.None);

        public Task<Boolean> SendMessageAsync(ComWebMessage webMessage, CancellationToken cancellationToken) => SendMessageCoreAsync(sync: false, webMessage, cancellationToken);

        /// <summary>
        /// Shared by the blocking and async entry points: sync true runs the worker on the thread
        /// pool and blocks, sync false awaits it without resuming on the caller's context.
        /// </summary>
        private async Task<Boolean> SendMessageCoreAsync(Boolean sync, ComWebMessage webMessage, CancellationToken cancellationToken) =>
                sync ? AsyncHelper.RunSync(() => SendWebMessageAsync(webMessage, cancellationToken))
                     : await SendWebMessageAsync(webMessage, cancellationToken).ConfigureAwait(false);

        /// <summary>
        /// Blocking counterpart of SubmitMessageListAsync, built the same way as SendMessage;
        /// worker failures arrive as ComBoxOperationException.
        /// </summary>
        public ComWebSubmission SubmitMessageList(List<ComWebMessage> list, string submissionId) => SubmitMessageListCoreAsync(sync: true, list, submissionId, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();

        public Task<ComWebSubmission> SubmitMessageListAsync(List<ComWebMessage> list, string submissionId) => SubmitMessageListAsync(list, submissionId, CancellationToken.None);

        public Task<ComWebSubmission> SubmitMessageListAsync(List<ComWebMessage> list, string submissionId, CancellationToken cancellationToken) => SubmitMessageListCoreAsync(sync: false, list, submissionId, cancellationToken);

        private async Task<ComWebSubmission> SubmitMessageListCoreAsync(Boolean sync, List<ComWebMessage> list, string submissionId, CancellationToken cancellationToken) =>
            sync ? AsyncHelper.RunSync(() => SubmitWebMessageListAsync(list, submissionId, cancellationToken))
                 : await SubmitWebMessageListAsync(list, submissionId, cancellationToken).ConfigureAwait(false);

        public List<ComStatistics> GetStatistics(int esId, string type, string grId, string EmpPais, string EmpNIF) => GetStatisticsCoreAsync(true, esId, type, grId, EmpPais, EmpNIF, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();

        /// <summary>
        /// Calls the worker directly with CancellationToken.None, which gives the same result as
        /// GetStatisticsCoreAsync with sync false.
        /// </summary>
        public Task<List<ComStatistics>> GetStatisticsAsync(int esId, string type, string grId, string EmpPais, string EmpNIF) => GetComStatisticsAsync(esId, type, grId, EmpPais, EmpNIF, CancellationToken.None);

        public Task<List<ComStatistics>> GetStatisticsAsync(int esId, string type, string grId, string EmpPais, string EmpNIF, CancellationToken cancellationToken) => GetStatisticsCoreAsync(false, esId, type, grId, EmpPais, EmpNIF, cancellationToken);

        private async Task<List<ComStatistics>> GetStatisticsCoreAsync(Boolean sync, int esId, string type, string grId, string EmpPais, string EmpNIF, CancellationToken cancellationToken) =>
            sync ? AsyncHelper.RunSync(() => GetComStatisticsAsync(esId, type, grId, EmpPais, EmpNIF, cancellationToken))
                 : await GetComStatisticsAsync(esId, type, grId, EmpPais, EmpNIF, cancellationToken).ConfigureAwait(false);

        /// <summary>
        /// Unlike send, submit and statistics, a failed call here does not throw:
        /// GetBlackListPolicyAsync catches it and this returns null.
        /// </summary>
        public BlackListPolicy GetPolicy(BlackListLink link) => GetPolicyCoreAsync(true, link, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();

        public Task<BlackListPolicy> GetPolicyAsync(BlackListLink link) => GetPolicyCoreAsync(false, link, CancellationToken.None);

        public Task<BlackListPolicy> GetPolicyAsync(BlackListLink link, CancellationToken cancellationToken) => GetPolicyCoreAsync(false, link, cancellationToken);

        private async Task<BlackListPolicy> GetPolicyCoreAsync(Boolean sync, BlackListLink link, CancellationToken cancellationToken) =>
            sync ? AsyncHelper.RunSync(() => GetBlackListPolicyAsync(link, cancellationToken))
                 : await GetBlackListPolicyAsync(link, cancellationToken).ConfigureAwait(false);

        public BlackListPolicy SetPolicy(BlackListLink link) => SetPolicyCoreAsync(sync: true, link, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();

        public Task<BlackListPolicy> SetPolicyAsync(BlackListLink link) => SetPolicyCoreAsync(sync: false, link, CancellationToken.None);

        public Task<BlackListPolicy> SetPolicyAsync(BlackListLink link, CancellationToken cancellationToken) => SetPolicyCoreAsync(sync: false, link, cancellationToken);

        private async Task<BlackListPolicy> SetPolicyCoreAsync(Boolean sync, BlackListLink link, CancellationToken cancellationToken) =>
            sync ? AsyncHelper.RunSync(() => PostBlackListPolicyAsync(link, cancellationToken))
                 : await PostBlackListPolicyAsync(link, cancellationToken).ConfigureAwait(false);

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Reads the endpoint and credentials from configuration under the ComWCF keys and builds
        /// the client that the static constructor stores.
        /// </summary>
        private static ComHttpClient StartComWebClient( ) {
            var comWebUrl = ConfigSettings.Get<string>("ComWCFUrl");
            var comWebLogin = ConfigSettings.Get<string>("ComWCFLogin");
            var comWebPass = ConfigSettings.Get<string>("ComWCFPass");

            // Makes sure the base address ends with a slash: a base ending in "svc" becomes
            // "svc/", while one already ending in "/" is left unchanged.
            if (!comWebUrl.EndsWith("/")) {
                comWebUrl += "/";
            }

            // The last argument passes "application/json" as the content type the client is
            // created with.
            return new ComHttpClient(comWebUrl, comWebLogin, comWebPass, "application/json");
        }

        private async Task<Boolean> SendWebMessageAsync(ComWebMessage msg, CancellationToken cancellationToken) {
            var result = false;

            // The message goes in as the member named data instead of as the payload itself.
            var data = new {
                data = msg
            };

            try {
                // Passes a timeout value of 30 here, against 600 for the batch submission in
                // SubmitWebMessageListAsync.
                result = await comHttpClient.OperationAsync<Boolean>("AddMessageToQueue", data, 30, cancellationToken).ConfigureAwait(false);
            } catch(Exception ex) {
                // Every failure from the call, including a cancellation through the token, reaches
                // callers as ComBoxOperationException with the original as InnerException, so a
                // caller cannot catch OperationCanceledException directly.
                throw new ComBoxOperationException("AddMessageToQueue operation exception occured. See inner exception for details.", ex);
            }

            return result;
        }

        private async Task<ComWebSubmission> SubmitWebMessageListAsync(List<ComWebMessage> list, string submissionId, CancellationToken cancellationToken) {
            var data = new {
                list = list,
                submissionID = submissionId
            };

            ComWebSubmission result;
            try {
                // Uses the largest timeout value in this class, 600, while every other operation
                // passes 30.
                result = await comHttpClient.OperationAsync<ComWebSubmission>("SubmitMessageList", data, 600, cancellationToken).ConfigureAwait(false);
            } catch(Exception ex) {
                throw new ComBoxOperationException("SubmitMessageList operation exception occured. See inner exception for details.", ex);
            }

            return result;
        }

        private async Task<List<ComStatistics>> GetComStatisticsAsync(int esId, string type, string grId, string EmpPais, string EmpNIF, CancellationToken cancellationToken) {
            // Carries the company country and NIF along with esId, type and grId as the statistics
            // query.
            var data = new {
                EmpPais = EmpPais,
                EmpNIF = EmpNIF,
                esId = esId,
                type = type,
                grId = grId
            };

            try {
                return await comHttpClient.OperationAsync<List<ComStatistics>>("GetStatistics", data, 30, cancellationToken);
            } catch(Exception e) {
                // Wraps any failure, cancellation included, the same way as the send and submit
                // workers, under a message that names GetComStatistics.
                throw new ComBoxOperationException("GetComStatistics operation exception occured. See inner exception for details.", e);
            }
        }

        private async Task<BlackListPolicy> GetBlackListPolicyAsync(BlackListLink link, CancellationToken cancellationToken) {
            // Stays null when the call throws, and that null is what GetPolicy and GetPolicyAsync
            // return.
            BlackListPolicy result = null;

            var data = new {
                link = link
            };

            try {
                result = await comHttpClient.OperationAsync<BlackListPolicy>("CheckBlackListPolicy", data, 30, cancellationToken);
            } catch(Exception e) {
                // Only the exception message reaches the console; the exception itself is dropped
                // and execution falls through to return null.
                Console.WriteLine(e.Message);
            }

            return result;
        }

        private async Task<BlackListPolicy> PostBlackListPolicyAsync(BlackListLink link, CancellationToken cancellationToken) {
            var data = new {
                link = link
            };

            try {
                // Sends the link through SetBlackListRecord and returns the policy the service
                // reports back.
                return await comHttpClient.OperationAsync<BlackListPolicy>("SetBlackListRecord", data, 30, cancellationToken);
            } catch(Exception e) {
                // As in GetBlackListPolicyAsync, the message is printed and null is returned, so
                // SetPolicy and SetPolicyAsync yield null on any failure, cancellation included.
                Console.WriteLine(e.Message);
                return null;
            }
        }

        private Boolean SendMessageSyncWrapper( ComWebMessage webMessage, CancellationToken cancellationToken ) => Task.Run( async ( )=> {
            var messageSent = false;

            try {
                messageSent = await SendWebMessageAsync(webMessage, cancellationToken);
            } catch(Exception ex) {
                messageSent = false;
                throw new TaskCanceledException("SendWebMessageAsync exception occured.", ex);
            }

            return messageSent;
        }).GetAwaiter().GetResult();

        #endregion Private methods
    }
}
