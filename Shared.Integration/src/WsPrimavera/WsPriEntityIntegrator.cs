/*
 * Maps between IDataEntity and the ClientePRI customer record of a SOAP sales service, reading
 * customers by key and creating them when they are absent. The endpoint and the EmpresaPRIM login
 * block are copied from WsPriCredentials.SingleInstance into static fields once, when the type
 * initializes. One static wsVendasSoapClient is shared by all instances, and GetSoapClient creates
 * or replaces it on demand. Get and both GetAsync overloads go through GetCoreAsync to
 * GetClientAsync. Update looks the customer up by VatNo and calls Insert only when nothing is
 * found. Delete, Find and List throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Shared.Integration.Common;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.WsPrimavera.Data;
using Shared.Integration.WsPrimavera.wsPri;

namespace Shared.Integration.WsPrimavera
{
    public class WsPriEntityIntegrator : IIntegrator<IDataEntity>
    {
        /// <summary>
        /// Read once at type initialization, so later changes to the credentials singleton reach
        /// neither this value nor emp, which every service call sends.
        /// </summary>
        private static string wsURL = WsPriCredentials.SingleInstance.EndPointString;
        private static EmpresaPRIM emp = new EmpresaPRIM() { TipoEmpresa = WsPriCredentials.SingleInstance.Seed, Empresa = WsPriCredentials.SingleInstance.Identity, Utilizador = WsPriCredentials.SingleInstance.UserName, Pass = WsPriCredentials.SingleInstance.Password };

        private static wsVendasSoapClient wsPriClient;

        #region Get

        public IDataEntity Get(string pKey)
        {
            // With sync true, GetCoreAsync finishes inside RunSync before it returns, so the task
            // is already complete and GetResult only unwraps its value or rethrows its exception.
            return GetCoreAsync(true, pKey, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IDataEntity> GetAsync(string pKey)
        {
            return GetCoreAsync(false, pKey, CancellationToken.None);
        }

        public Task<IDataEntity> GetAsync(string pKey, CancellationToken cancellationToken)
        {
            return GetCoreAsync(false, pKey, cancellationToken);
        }

        /// <summary>
        /// The flag picks the route: true blocks on GetClientAsync through AsyncHelper.RunSync,
        /// while false awaits it without resuming on the captured context.
        /// </summary>
        private async Task<IDataEntity> GetCoreAsync(bool sync, string pKey, CancellationToken cancellationToken)
        {
            return sync
                ? AsyncHelper.RunSync(() => GetClientAsync(pKey, cancellationToken))
                : await GetClientAsync(pKey, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Yields null when the service gives no response, or when TranslateFieldsToEsport rejects
        /// the record because it is null or has a blank Codigo.
        /// </summary>
        public async Task<IDataEntity> GetClientAsync(string pKey, CancellationToken cancellationToken)
        {
            IDataEntity result = null;
            ObterClienteResponse response = await GetSoapClient().ObterClienteAsync(emp, pKey);
            if (response != null)
            {
                result = TranslateFieldsToEsport(response.Body.ObterClienteResult);
            }
            return result;
        }

        #endregion Get

        #region Insert

        /// <summary>
        /// Sends the translated customer with a blocking CriarCliente call. Success needs a
        /// non-null reply with Integrado true. Message is null when there is no reply, and Result
        /// is the caller's VatNo, not a value from the service.
        /// </summary>
        public IOperationResult Insert(IDataEntity item)
        {
            var client = TranslateFieldsFromEsport(item);
            var resultado = GetSoapClient().CriarCliente(emp, client);
            return new OperationResult()
            {
                IsSuccess = resultado != null && resultado.Integrado,
                Message = resultado?.Mensagem,
                Result = item.VatNo
            };
        }

        #endregion Insert

        #region Delete

        public IOperationResult Delete(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        #endregion Delete

        #region Find

        public IDataEntity Find(params string[] args)
        {
            throw new NotSupportedException();
        }

        public IDataEntity Find(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        #endregion Find

        #region List

        public IEnumerable<IDataEntity> List(params string[] args)
        {
            throw new NotSupportedException();
        }

        #endregion List

        #region Update

        public IOperationResult Update(IDataEntity item)
        {
            IOperationResult result = null;

            // Existence is checked by VatNo because TranslateFieldsFromEsport uses it as the
            // customer code. A customer that is found is left unchanged, and the result reports
            // success with a null Result.
            if (Get(item.VatNo)!= null)
            {
                result = new OperationResult()
                {
                    IsSuccess = true,
                    Message = "Cliente existente.",
                    Result = null
                };
            }
            else
            {
                // Runs only when the blocking lookup returned null, which also covers a record
                // with a blank Codigo.
                result = Insert(item);
            }

            return result;
        }

        #endregion Update

        #region Private Methods

        /// <summary>
        /// The client is rebuilt when it is missing, Closed or Faulted. A client in any other
        /// state is returned as it is.
        /// </summary>
        private wsVendasSoapClient GetSoapClient()
        {
            // A faulted WCF channel cannot be closed normally, so it is aborted to release it
            // before StartSoapClient replaces it. A Closed client is simply replaced.
            if (wsPriClient == null || wsPriClient.State == CommunicationState.Closed || wsPriClient.State == CommunicationState.Faulted)
            {
                if (wsPriClient != null && wsPriClient.State == CommunicationState.Faulted)
                {
                    wsPriClient.Abort();
                }
                StartSoapClient();
            }
            return wsPriClient;
        }

        private void StartSoapClient()
        {
            var binding = new BasicHttpBinding();
            var endpointAddress = new EndpointAddress(wsURL);

            wsPriClient = new wsVendasSoapClient(binding, endpointAddress);
        }

        /// <summary>
        /// VatNo fills both Codigo and NumContribuinte, so the tax number is the customer key, and
        /// FullName fills both Descricao and NomeFiscal. Currency, payment condition, Distrito,
        /// EnderecoWeb and ModoPag are fixed values, so the entity's District is not sent.
        /// </summary>
        public ClientePRI TranslateFieldsFromEsport(IDataEntity item)
        {
            var result = new ClientePRI()
            {
                Codigo = item.VatNo,
                Nome = item.ShortName,
                Descricao = item.FullName,
                NomeFiscal = item.FullName,
                Moeda = "EUR",
                Morada = item.AddressFirst,
                Morada2 = item.AddressSecond,
                Localidade = item.Locality,
                CodigoPostal = item.PostalCode,
                NumContribuinte = item.VatNo,
                Pais = item.Country,
                Distrito = "",
                Telefone = item.PhoneFirst,
                PessoaSingular = (item.EntityType == Enums.EntityClass.Individuo),
                CondPag = "1",
                EnderecoWeb = "",
                ModoPag = "",
            };
            result.PessoaSingular = (item.EntityType == Enums.EntityClass.Individuo);
            return result;
        }

        /// <summary>
        /// Returns null for a missing record or a blank Codigo, which is how GetClientAsync reports
        /// not found. Codigo goes back into VatNo, so a customer created by Insert reads back under
        /// the same key.
        /// </summary>
        public IDataEntity TranslateFieldsToEsport(ClientePRI item)
        {
            IDataEntity result = null;
            if (item != null && !string.IsNullOrWhiteSpace(item.Codigo))
            {
                result = new Data.WsPriEntity()
                {
                    VatNo = item.Codigo,
                    ShortName = item.Nome,
                    FullName = item.Descricao,
                    AddressFirst = item.Morada,
                    AddressSecond = item.Morada2,
                    Locality = item.Localidade,
                    PostalCode = item.CodigoPostal,
                    Country = item.Pais,
                    District = item.Distrito,
                    PhoneFirst = item.Telefone,
                };
                // PessoaSingular true maps to Individuo and false maps to Entidade, which mirrors
                // the check in TranslateFieldsFromEsport.
                result.EntityType = item.PessoaSingular ? EntityClass.Individuo : EntityClass.Entidade;
            }

            return result;
        }

        #endregion Private Methods
    }
}
