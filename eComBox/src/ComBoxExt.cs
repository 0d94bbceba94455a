/*
 * Wraps one shared client for the eCom HTTP service and exposes message sending, batch submission,
 * queue statistics and blacklist policy lookup and update, each as a blocking call and as two
 * awaitable overloads. The operation methods mostly go through a private CoreAsync method whose
 * sync flag chooses between handing the executor to AsyncHelper.RunSync and awaiting it directly.
 * Each executor in the lower regions builds an anonymous parameter object and calls OperationAsync
 * on the static client, passing an operation name and a timeout value. The client is created by
 * the first constructor call and is then shared by all instances, so an instance must be
 * constructed before any operation runs. Failures in send, submit and statistics are rethrown as
 * ComBoxOperationException, while failures in the policy calls are written to the console and
 * produce null.
 */
using eCom.DataContracts;
using eComWCF.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace eComBox
{
    public class ComBoxExt
    {
        /// <summary>
        /// Static, so every ComBoxExt instance uses the client built by whichever constructor call
        /// ran first.
        /// </summary>
        private static ComHttpClient comHttpClient;
        /// <summary>
        /// Guards the one-time creation of comHttpClient so that concurrent constructors build only
        /// one client.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Only the first successful call uses its uri, login and pass; later instances keep the
        /// existing client even if they pass different values.
        /// </summary>
        public ComBoxExt(string uri, string login, string pass)
        {
            // The unlocked check lets later constructions skip taking the lock once the client
            // exists.
            if (comHttpClient == null)
            {
                lock (locker)
                {
                    // Checked again inside the lock because another thread may have created the
                    // client after the outer check but before this thread got the lock.
                    if (comHttpClient == null)
                    {
                        comHttpClient = this.StartComWebClientExt(uri, login, pass);
                    }
                }
            }
        }
        /// <summary>
        /// Ensures the base address ends in a slash, so a base given as "svc" becomes "svc/", and
        /// requests JSON as the content type; a null comUrl throws at EndsWith.
        /// </summary>
        private ComHttpClient StartComWebClientExt(string comUrl, string comLogin, string comPass)
        {
            if (!comUrl.EndsWith("/"))
                comUrl += "/";

            return new ComHttpClient(comUrl, comLogin, comPass, "application/json");
        }

        /// <summary>
        /// Only fills in the data object; the base64 text, name and MIME type are stored as given,
        /// without checks.
        /// </summary>
        public ComWebAttachment CreateAttachment(string contentBase64, string fileName, string mimeType)
        {
            return new ComWebAttachment()
            {
                AttachmentBase64 = contentBase64,
                Name = fileName,
                MimeType = mimeType
            };
        }

        #region  Creadción del objeto ComWebMessage
        /// <summary>
        /// Copies each argument into the matching property; esclass goes to ComClass and empId
        /// defaults to 0 when omitted.
        /// </summary>
        public ComWebMessage CreateMessage(string from, string to, string subject, string body, int esclass, short messagetype, string id, string groupId, int esid, int consId, int prodId, double price, string startDate, string endDate, string startHour, string endHour, int priority, List<ComWebAttachment> attachments, string empPais, string empNIF, string userID, string userName, string entityType, string entityID, int empId = 0)
        {
            // The short messagetype is cast straight to ComMessageType, so a number with no named
            // member still produces a message carrying that value.
            return new ComWebMessage()
            {
                MessageType = (eCom.Interfaces.ComMessageType)messagetype,
                ID = id,
                GroupID = groupId,
                From = from,
                To = to,
                Subject = subject,
                Body = body,
                EmpPais = empPais,
                EmpNIF = empNIF,
                EmpID = empId,
                ProdID = prodId,
                Price = price,
                ComClass = esclass,
                Priority = priority,
                StartHour = startHour,
                EndHour = endHour,
                WebAttachments = attachments,
                StartDate = startDate,
                EndDate = endDate,
                EsID = esid,
                ConsID = consId,
                UserID = userID,
                UserName = userName,
                EntityType = entityType,
                EntityID = entityID

            };
        }
        #endregion

        #region Mensajes Sync y Async
        /// <summary>
        /// Envio síncrono incluido en eCom para web messages
        /// </summary>
        /// <param name="webMessage"></param>
        /// <returns></returns>
        public bool SendMessage(ComWebMessage webMessage)
        {
            // The flag true routes the call through AsyncHelper.RunSync, and GetResult then blocks
            // this thread until the returned task ends, rethrowing the exception itself rather
            // than an AggregateException.
            return SendMessageCoreAsync(true, webMessage, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Envio asíncono incluido en eCom para web messages
        /// </summary>
        /// <param name="webMessage"></param>
        /// <returns></returns>
        public Task<bool> SendMessageAsync(ComWebMessage webMessage)
        {
            // Passes CancellationToken.None, so this overload can't be cancelled.
            return SendMessageAsync(webMessage, CancellationToken.None);
        }

        public Task<bool> SendMessageAsync(ComWebMessage webMessage,
                                            CancellationToken cancellationToken)
        {
            return SendMessageCoreAsync(false, webMessage, cancellationToken);
        }
        /// <summary>
        /// Shared by the blocking and awaitable send entry points, so both reach
        /// SendWebMessageAsync with the same arguments and the same exception wrapping.
        /// </summary>
        private async Task<bool> SendMessageCoreAsync(bool sync, ComWebMessage webMessage,
                                                            CancellationToken cancellationToken)
        {
            // With sync true the value comes from AsyncHelper.RunSync before any await happens, so
            // the task handed back is already complete when SendMessage blocks on it.
            return sync ?
            AsyncHelper.RunSync(() => SendWebMessageAsync(webMessage, cancellationToken)) :
            await SendWebMessageAsync(webMessage, cancellationToken).ConfigureAwait(false);
        }
        #endregion

        #region Submisión de Lotes de Mensajes ComWebMessage
        /// <summary>
        /// Envio de una lista de mensajes ComWebMessage con respuesta ComWebSubmission
        /// </summary>
        /// <param name="list"></param>
        /// <param name="submissionId"></param>
        /// <returns></returns>
        public ComWebSubmission SubmitMessageList(List<ComWebMessage> list, string submissionId)
        {
            // Same blocking pattern as SendMessage; any ComBoxOperationException from the batch
            // call surfaces directly to the caller.
            return SubmitMessageListCoreAsync(true, list, submissionId, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Envio asincrono de una lista de mensajes ComWebMessage con respuesta ComWebSubmission
        /// </summary>
        /// <param name="list"></param>
        /// <param name="submissionId"></param>
        /// <returns></returns>
        public Task<ComWebSubmission> SubmitMessageListAsync(List<ComWebMessage> list, string submissionId)
        {
            return SubmitMessageListAsync(list, submissionId, CancellationToken.None);
        }

        public Task<ComWebSubmission> SubmitMessageListAsync(List<ComWebMessage> list, string submissionId,
                                                              CancellationToken cancellationToken)
        {
            return SubmitMessageListCoreAsync(false, list, submissionId, cancellationToken);
        }
        /// <summary>
        /// Picks RunSync or an awaited call in the same way as SendMessageCoreAsync, so both paths
        /// share the batch timeout and error wrapping.
        /// </summary>
        private async Task<ComWebSubmission> SubmitMessageListCoreAsync(bool sync, List<ComWebMessage> list, string submissionId,
                                                                          CancellationToken cancellationToken)
        {
            return sync ?
            AsyncHelper.RunSync(() => SubmitWebMessageListAsync(list, submissionId, cancellationToken)) :
            await SubmitWebMessageListAsync(list, submissionId, cancellationToken).ConfigureAwait(false);
        }
        #endregion

        #region Estadisticas
        /// <summary>
        /// Obtiene las estadisticas de la cola de mensajes
        /// </summary>
        /// <param name="EmpPais"></param>
        /// <param name="EmpNIF"></param>
        /// <returns></returns>
        public List<ComStatistics> GetStatistics(int esId, string type, string grId, string EmpPais, string EmpNIF)
        {
            return GetStatisticsCoreAsync(true, esId, type, grId, EmpPais, EmpNIF, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Obtiene las estadisticas de la cola de mensajes asincrono
        /// </summary>
        /// <param name="EmpPais"></param>
        /// <param name="EmpNIF"></param>
        /// <returns></returns>
        public Task<List<ComStatistics>> GetStatisticsAsync(int esId, string type, string grId, string EmpPais, string EmpNIF)
        {
            // Calls the executor directly instead of going through GetStatisticsCoreAsync; the
            // outcome matches the core method with sync false and no token.
            return GetComStatisticsAsync(esId, type, grId, EmpPais, EmpNIF, CancellationToken.None);
        }

        /// <summary>
        /// Obtiene las estadisticas de la cola de mensajes asincrono cancelable
        /// </summary>
        /// <param name="EmpPais"></param>
        /// <param name="EmpNIF"></param>
        /// <returns></returns>
        public Task<List<ComStatistics>> GetStatisticsAsync(int esId, string type, string grId, string EmpPais, string EmpNIF, CancellationToken cancellationToken)
        {
            return GetStatisticsCoreAsync(false, esId, type, grId, EmpPais, EmpNIF, cancellationToken);
        }
        private async Task<List<ComStatistics>> GetStatisticsCoreAsync(bool sync, int esId, string type, string grId, string EmpPais, string EmpNIF, CancellationToken cancellationToken)
        {
            return sync ?
            AsyncHelper.RunSync(() => GetComStatisticsAsync(esId, type, grId, EmpPais, EmpNIF, cancellationToken)) :
            await GetComStatisticsAsync(esId, type, grId, EmpPais, EmpNIF, cancellationToken).ConfigureAwait(false);
        }
        #endregion

        #region Políticas
        /// <summary>
        /// Obtiene Políticas BlackList
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public BlackListPolicy GetPolicy(BlackListLink link)
        {
            return GetPolicyCoreAsync(true, link, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Obtiene Políticas BlackList
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public Task<BlackListPolicy> GetPolicyAsync(BlackListLink link)
        {
            return GetPolicyCoreAsync(false, link, CancellationToken.None);
        }

        /// <summary>
        ///Obtiene Políticas BlackList
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public Task<BlackListPolicy> GetPolicyAsync(BlackListLink link, CancellationToken cancellationToken)
        {
            return GetPolicyCoreAsync(false, link, cancellationToken);
        }
        /// <summary>
        /// The blocking GetPolicy and both async overloads meet here; because the executor catches
        /// its own errors, none of them sees an exception from the service call.
        /// </summary>
        private async Task<BlackListPolicy> GetPolicyCoreAsync(bool sync, BlackListLink link, CancellationToken cancellationToken)
        {
            return sync ?
            AsyncHelper.RunSync(() => GetBlackListPolicyAsync(link, cancellationToken)) :
            await GetBlackListPolicyAsync(link, cancellationToken).ConfigureAwait(false);
        }


        /// <summary>
        /// Inyecta Políticas BlackList
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public BlackListPolicy SetPolicy(BlackListLink link)
        {
            return SetPolicyCoreAsync(true, link, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Inyecta Políticas BlackList
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public Task<BlackListPolicy> SetPolicyAsync(BlackListLink link)
        {
            return SetPolicyCoreAsync(false, link, CancellationToken.None);
        }

        /// <summary>
        /// Inyecta Políticas BlackList
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public Task<BlackListPolicy> SetPolicyAsync(BlackListLink link, CancellationToken cancellationToken)
        {
            return SetPolicyCoreAsync(false, link, cancellationToken);
        }
        /// <summary>
        /// Mirrors GetPolicyCoreAsync but reaches the executor that calls SetBlackListRecord.
        /// </summary>
        private async Task<BlackListPolicy> SetPolicyCoreAsync(bool sync, BlackListLink link, CancellationToken cancellationToken)
        {
            return sync ?
            AsyncHelper.RunSync(() => PostBlackListPolicyAsync(link, cancellationToken)) :
            await PostBlackListPolicyAsync(link, cancellationToken).ConfigureAwait(false);
        }
        #endregion


        #region métodos de Ejecución
        /// <summary>
        /// Sends one message under the operation name AddMessageToQueue and returns the service's
        /// boolean answer.
        /// </summary>
        private async Task<bool> SendWebMessageAsync(ComWebMessage msg, CancellationToken cancellationToken)
        {
            bool result = false;

            // The message goes under the property name Request; the names in this anonymous object
            // are what OperationAsync receives, so renaming them changes the request.
            var parms = new
            {
                Request = msg,
            };
            try
            {
                result = await comHttpClient.OperationAsync<bool>("AddMessageToQueue", parms, 30, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Any failure, including cancellation through the token, is rethrown as
                // ComBoxOperationException with the original kept as the inner exception.
                throw new ComBoxOperationException("AddMessageToQueue operation exception occured. See inner exception for details.", ex);
            }
            return result;
        }

        /// <summary>
        /// Sends the whole list and its submission id in a single call and returns the service's
        /// ComWebSubmission.
        /// </summary>
        private async Task<ComWebSubmission> SubmitWebMessageListAsync(List<ComWebMessage> list, string submissionId, CancellationToken cancellationToken)
        {
            ComWebSubmission result;

            var parms = new
            {
                Request = list,
                Id = submissionId
            };
            try
            {
                // The batch call passes 600 as its timeout argument, twenty times the 30 that the
                // single-message call uses.
                result = await comHttpClient.OperationAsync<ComWebSubmission>("SubmitMessageList", parms, 600, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new ComBoxOperationException("SubmitMessageList operation exception occured. See inner exception for details.", ex);
            }
            return result;
        }

        /// <summary>
        /// Maps the company pais and NIF arguments to the properties Country and Nif alongside
        /// EsId, Type and GrId.
        /// </summary>
        private async Task<List<ComStatistics>> GetComStatisticsAsync(int esId, string type, string grId, string EmpPais, string EmpNIF, CancellationToken cancellationToken)
        {
            var parms = new
            {
                Country = EmpPais,
                Nif = EmpNIF,
                EsId = esId,
                Type = type,
                GrId = grId
            };
            try
            {
                return await comHttpClient.OperationAsync<List<ComStatistics>>("GetStatistics", parms, 30, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The wrapper message says GetComStatistics although the operation sent is
                // GetStatistics, so logs need searching under both names.
                throw new ComBoxOperationException("GetComStatistics operation exception occured. See inner exception for details.", ex);
            }
        }
        #endregion


        /// <summary>
        /// Asks the service for the policy of a link through CheckBlackListPolicy.
        /// </summary>
        private async Task<BlackListPolicy> GetBlackListPolicyAsync(BlackListLink link, CancellationToken cancellationToken)
        {
            BlackListPolicy result = null;
            var parms = new
            {
                Link = link,
            };

            try
            {
                result = await comHttpClient.OperationAsync<BlackListPolicy>("CheckBlackListPolicy", parms, 30, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Only the message text reaches the console; result stays null, so GetPolicy and
                // GetPolicyAsync return null on any failure, cancellation included.
                System.Console.WriteLine(ex.Message);
            }
            return result;
        }


        /// <summary>
        /// Sends the link to SetBlackListRecord and returns the policy object the service replies
        /// with.
        /// </summary>
        private async Task<BlackListPolicy> PostBlackListPolicyAsync(BlackListLink link, CancellationToken cancellationToken)
        {
            BlackListPolicy result = null;
            var parms = new
            {
                Link = link,
            };

            try
            {
                result = await comHttpClient.OperationAsync<BlackListPolicy>("SetBlackListRecord", parms, 30, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                // Returns null straight away, which gives the same outcome as falling through to
                // return result, still null at that point.
                return null;
            }
            return result;
        }
        #region wrappers
        /// <summary>
        /// Síncrono
        /// </summary>
        /// <param name="webMessage"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private bool SendMessageSyncWrapper(ComWebMessage webMessage, CancellationToken cancellationToken)
        {
            // Runs the send on a thread-pool thread and blocks until it ends; any failure, usually
            // the ComBoxOperationException from SendWebMessageAsync, is rethrown as a
            // TaskCanceledException whose inner exception is the original.
            return Task.Run(async () =>
            {
                bool result = false;
                try
                {
                    result = await SendWebMessageAsync(webMessage, cancellationToken);
                }
                catch (Exception ex)
                {
                    result = false;
                    throw new TaskCanceledException("SendWebMessageAsync exception occured.", ex);
                }
                return result;
            }).GetAwaiter().GetResult();
        }
        #endregion
    }
}
