/*
 * Moves person entities between the local IDataEntity model and the remote XISConnect service.
 * Get, List, Insert and Update each have a blocking wrapper, async overloads, a Core method that
 * picks the sync or async path, and a worker that builds a container, sends it to the "entity/..."
 * operation through XISConnectManager and wraps any failure in an Exception with the original as
 * its inner exception. Responses go through TranslateFieldsToEsport, which turns the service's
 * coded strings into local enums. Outgoing items go through TranslateFieldsFromEsport, which does
 * the reverse and adds identifications, the ESPORT external-system link and, for Insert and
 * Update, contacts. Find and Delete are not supported.
 */
namespace Shared.Integration.XISConnect.Integrators
{
    using Shared.Integration.Common;
    using Shared.Integration.Enums;
    using Shared.Integration.Interfaces;
    using Shared.Integration.Interfaces.Data;
    using Shared.Integration.XISConnect.Data;
    using Shared.Utils.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
	using System.Xml.Serialization;

	/// <summary>
	/// Entity Integrator realizes the communication with XISConnect.
	/// </summary>
	public class XISConnectEntityIntegrator : IIntegrator<IDataEntity>
    {
        /// <summary>
        /// This single space is the placeholder value sent for an identification with no number and
        /// for a phone contact marked for removal.
        /// </summary>
        public static readonly string SPACE = " ";
        /// <summary>
        /// Used as the Info of an email contact marked for removal, so the element is never blank.
        /// </summary>
        public static readonly string DUMMY_EMAIL = "a@a.com";

        /// <summary>
        /// Get Entity into eSPORT table from XISCONNECT Entity Data
        /// </summary>
        /// <param name="pKey">External ID in our case</param>
        /// <returns>The result of this operation</returns>
        public IDataEntity Get(string pKey)
        {
            // Blocks the caller until the sync branch of GetCoreAsync has produced the entity.
            // List, Insert and Update follow the same pattern.
            return this.GetCoreAsync(sync: true, pKey, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IDataEntity> GetAsync(string pKey)
        {
            return this.GetCoreAsync(sync: false, pKey, CancellationToken.None);
        }

        public Task<IDataEntity> GetAsync(string pKey, CancellationToken cancellationToken)
        {
            return this.GetCoreAsync(sync: false, pKey, cancellationToken);
        }

        /// <summary>
        /// When sync is true the worker runs through AsyncHelper.RunSync, and the returned task is
        /// already finished by the time it is returned. Otherwise the worker is awaited without
        /// returning to the captured context.
        /// </summary>
        private async Task<IDataEntity> GetCoreAsync(bool sync, string pKey, CancellationToken cancellationToken)
        {
            if (sync)
            {
                return AsyncHelper.RunSync(delegate
                {
                    return this.GetContactInfoAsync(pKey, cancellationToken);
                });
            }

            return await this.GetContactInfoAsync(pKey, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Despite its name, this fetches a whole entity by its key from "entity/{pKey}". The body
        /// is a container with no entity in it.
        /// </summary>
        private async Task<IDataEntity> GetContactInfoAsync(string pKey, CancellationToken cancellationToken)
        {
            XISConnectEntity subscriber = null;
            var entityContainer = new XISConnectEntityContainer()
            {
                DataEntity = null
            };
            var content = XISConnectManager.MakeHttpContent(entityContainer);
            try
            {
                // string.Join treats a null element as empty, so a null pKey produces "entity/".
                var xConnectFunction = string.Join("/", "entity", pKey);
                subscriber = await XISConnectManager.ConnectClient.OperationAsync<XISConnectEntity>(xConnectFunction, content, 60, cancellationToken);
                // Translation happens before return, so callers receive the local fields already
                // filled in, such as ExternalID, BirthDay and Sex.
                this.TranslateFieldsToEsport(subscriber);
            }
            catch (Exception ex)
            {
                // Every failure, including a failed translation, reaches the caller as this
                // general Exception, with the original as its InnerException.
                throw new Exception("Erro. XISConnectEntityIntegrator. Get IDataEntity.", ex);
            }

            return subscriber;
        }

        /// <summary>
        /// Send a request to get all IDataEntity into eSPORT table from XISCONNECT Entity Data.
        /// </summary>
        /// <param name="args">Objects used on get operation</param>
        /// <returns>The result of this operation</returns>
        public IEnumerable<IDataEntity> List(params string[] args)
        {
            return this.ListCoreAsync(sync: true, CancellationToken.None, args).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IEnumerable<IDataEntity>> ListAsync(params string[] args)
        {
            return this.ListCoreAsync(sync: false, CancellationToken.None, args);
        }

        public Task<IEnumerable<IDataEntity>> ListAsync(CancellationToken cancellationToken, params string[] args)
        {
            return this.ListCoreAsync(sync: false, cancellationToken, args);
        }

        /// <summary>
        /// Follows the same sync or async dispatch as GetCoreAsync, here for the list operation.
        /// </summary>
        private async Task<IEnumerable<IDataEntity>> ListCoreAsync(bool sync, CancellationToken cancellationToken, params string[] args)
        {
            if (sync)
            {
                return AsyncHelper.RunSync(delegate
                {
                    return this.ListEntitiesAsync(cancellationToken, args);
                });
            }

            return await this.ListEntitiesAsync(cancellationToken, args).ConfigureAwait(false);
        }

        /// <summary>
        /// Looks up entities by tax number. args[0] is read outside the try block, so calling with
        /// no arguments throws IndexOutOfRangeException unwrapped, and a null args throws
        /// NullReferenceException.
        /// </summary>
        private async Task<IEnumerable<IDataEntity>> ListEntitiesAsync(CancellationToken cancellationToken, params string[] args)
        {
            IEnumerable<XISConnectEntity> result = null;
            // The search template asks for category "4" and document type "1", with the first
            // argument as the number.
            var entityContainer = new XISConnectEntityContainer()
            {
                DataEntity = new XISConnectEntity
                {
                    EntityCategory = "4",
                    // tipo de documento de identificacao
                    // usamos sempre NIF, '1'
                    IdentityDocTypeLocal = "1",
                    IdentityDocNumber = args[0]
                }
            };
            var content = XISConnectManager.MakeHttpContent(entityContainer);
            try
            {
                var xFunction = string.Join("/", "entity", "list");
                XISConnectIdentityList entityLists = null;
                // https://wsc.xisconnect.eu/DataIntegration/elements/entity/list
                entityLists = await XISConnectManager.ConnectClient.OperationAsync<XISConnectIdentityList>(xFunction, content, 60, cancellationToken);
                // A null response leaves result null, so callers must handle a null sequence as
                // well as an empty one.
                if (entityLists != null)
                {
                    // Each item is translated in place, and that same list is returned as the
                    // result.
                    entityLists.Items.ForEach(e => this.TranslateFieldsToEsport(e));

                    result = entityLists.Items;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectEntityIntegrator. List IDataEntity.", ex);
            }

            return result;
        }

        /// <summary>
        /// Insert a new XISCONNECT Entity Data with the info gathered into IDataEntity.
        /// </summary>
        /// <param name="item">Entity to insert</param>
        /// <returns>The result of this operation</returns>
        public IOperationResult Insert(IDataEntity item)
        {
            // Blocks until the insert finishes. Insert and Update both send contacts, because the
            // worker passes createContacts as true.
            return this.InsertCoreAsync(sync: true, item, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IOperationResult> InsertAsync(IDataEntity item)
        {
            return this.InsertCoreAsync(sync: false, item, CancellationToken.None);
        }

        public Task<IOperationResult> InsertAsync(IDataEntity item, CancellationToken cancellationToken)
        {
            return this.InsertCoreAsync(sync: false, item, cancellationToken);
        }

        private async Task<IOperationResult> InsertCoreAsync(bool sync, IDataEntity item, CancellationToken cancellationToken)
        {
            if (sync)
            {
                return AsyncHelper.RunSync(delegate
                {
                    return this.InsertEntityAsync(item, cancellationToken);
                });
            }

            return await this.InsertEntityAsync(item, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Posts the translated item to "entity/add" and builds an OperationResult from the raw
        /// response: IsSuccess and Result come from the manager's parsers, and Message holds the
        /// raw response text.
        /// </summary>
        private async Task<IOperationResult> InsertEntityAsync(IDataEntity item, CancellationToken cancellationToken)
        {
            OperationResult result = null;

            // With createContacts true, the request carries five contact entries, and blank phones
            // or emails are flagged for removal.
            var xConnectEntity = this.TranslateFieldsFromEsport(item, true);

            var xConnectContainer = new XISConnectEntityContainer()
            {
                DataEntity = xConnectEntity
            };

			// The container is serialized to a string first so that the same text can be put,
			// masked, into the exception message if the call fails.
			var content = XISConnectManager.Serialize(xConnectContainer);
			var httpContent = XISConnectManager.MakeHttpContent(content);
            try
            {
                var xFunction = string.Join("/", "entity", "add");
                // https://wsc.xisconnect.eu/DataIntegration/elements/entity/add
                string xPKey = await XISConnectManager.ConnectClient.OperationAsync<string>(xFunction, httpContent, 60, cancellationToken);
                result = new OperationResult
                {
                    IsSuccess = XISConnectManager.ParseOperationResult(xPKey),
                    Message = xPKey,
                    Result = XISConnectManager.ParseStringResult(xPKey),
                };
            }
            catch (Exception ex)
            {
                // MaskCredentials hides the token and seed before the request text goes into the
                // exception message.
                throw new Exception("Erro. XISConnectEntityIntegrator. Insert IDataEntity. Request: " + MaskCredentials(content), ex);
            }

            return result;
        }

        /// <summary>
        /// Update a XISCONNECT Entity Data with the info gathered into IDataEntity.
        /// </summary>
        /// <param name="item">Entity to update</param>
        /// <returns>The result of this operation</returns>
        public IOperationResult Update(IDataEntity item)
        {
            return this.UpdateCoreAsync(sync: true, item, CancellationToken.None).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        public Task<IOperationResult> UpdateAsync(IDataEntity item)
        {
            return this.UpdateCoreAsync(sync: false, item, CancellationToken.None);
        }

        public Task<IOperationResult> UpdateAsync(IDataEntity item, CancellationToken cancellationToken)
        {
            return this.UpdateCoreAsync(sync: false, item, cancellationToken);
        }

        private async Task<IOperationResult> UpdateCoreAsync(bool sync, IDataEntity item, CancellationToken cancellationToken)
        {
            if (sync)
            {
                return AsyncHelper.RunSync(delegate
                {
                    return this.UpdateEntityAsync(item, cancellationToken);
                });
            }

            return await this.UpdateEntityAsync(item, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Does the same as InsertEntityAsync but targets "entity/update", and its success flag
        /// comes from ParseUpdateOperationResult instead. The key is included only when the item
        /// has an ExternalID.
        /// </summary>
        private async Task<IOperationResult> UpdateEntityAsync(IDataEntity item, CancellationToken cancellationToken)
        {
            OperationResult result = null;

            var xConnectEntity = this.TranslateFieldsFromEsport(item, true);

            var xConnectContainer = new XISConnectEntityContainer()
            {
                DataEntity = xConnectEntity
            };
            var content = XISConnectManager.Serialize(xConnectContainer);
            var httpContent = XISConnectManager.MakeHttpContent(content);
            try
            {
                var xFunction = string.Join("/", "entity", "update");
                // https://wsc.xisconnect.eu/DataIntegration/elements/entity/update
                string xPKey = await XISConnectManager.ConnectClient.OperationAsync<string>(xFunction, httpContent, 60, cancellationToken);
                result = new OperationResult
                {
                    IsSuccess = XISConnectManager.ParseUpdateOperationResult(xPKey),
                    Message = xPKey,
                    Result = XISConnectManager.ParseStringResult(xPKey),
                };
            }
            catch (Exception ex)
            {
                throw new Exception("Erro. XISConnectEntityIntegrator. Update IDataEntity. Request: " + MaskCredentials(content), ex);
            }

            return result;
        }

        /// <summary>
        /// Replaces every occurrence of the configured token and seed in the request text with
        /// "***". For example, with token "abc", "&lt;token&gt;abc&lt;/token&gt;" becomes
        /// "&lt;token&gt;***&lt;/token&gt;". A null or empty request is returned as it is.
        /// </summary>
        private static string MaskCredentials(string request)
        {
            if (string.IsNullOrEmpty(request))
            {
                return request;
            }

            var credentials = XISConnectCredentials.SingleInstance;
            // Each value is checked first because string.Replace throws ArgumentException when the
            // text to replace is empty.
            if (!string.IsNullOrEmpty(credentials.Token))
            {
                request = request.Replace(credentials.Token, "***");
            }

            if (!string.IsNullOrEmpty(credentials.Seed))
            {
                request = request.Replace(credentials.Seed, "***");
            }

            return request;
        }

        /// <summary>
        /// Unsupported Method
        /// </summary>
        public IDataEntity Find(params string[] args)
        {
            throw new NotSupportedException();
        }

        public IDataEntity Find(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Delete refuses like both Find overloads. Single contacts are removed only through the
        /// IsForRemove flag inside Insert and Update requests.
        /// </summary>
        public IOperationResult Delete(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Fills the local typed fields of a fetched entity from its raw service strings. A blank
        /// or unrecognised string leaves the matching local field unchanged.
        /// </summary>
        private void TranslateFieldsToEsport(XISConnectEntity entity)
        {
            // CodExternoEntidade = 8 caracteres, identificador eSport
            entity.ExternalID = entity.Key;

            // converter de string para DateTime? o campo BirthdDayLocal
            DateTime birthDay;
            // DateTime.TryParse uses the current culture. An unparsable date leaves BirthDay as it
            // was instead of throwing.
            if (!string.IsNullOrWhiteSpace(entity.BirthDayLocal))
            {
                if (DateTime.TryParse(entity.BirthDayLocal, out birthDay))
                {
                    entity.BirthDay = birthDay;
                }
            }

            if (!string.IsNullOrWhiteSpace(entity.MaritalStatusLocal))
            {
                // acertar para nao termos acentos no local
                if (entity.MaritalStatusLocal == "Indeterminado")
                {
                    entity.MaritalStatus = MaritalStatusType.Undefined;
                }
                else
                {
                    entity.MaritalStatus = MaritalStatusType.Undefined;
                }
            }

            // resolver identificacao na base de NIF
            if (!string.IsNullOrWhiteSpace(entity.IdentityDocTypeLocal))
            {
                // int.TryParse accepts forms such as "01" or " 1". For "01", VatNo is copied here,
                // then the switch below falls to default and sets the type to NIF.
                if (int.TryParse(entity.IdentityDocTypeLocal, out int docTypeCode))
                {
                    if (docTypeCode == 1)
                    {
                        entity.VatNo = entity.IdentityDocNumber;
                    }
                }

                // Code "1" copies the number into VatNo but leaves IdentityDocType untouched.
                // Codes "2", "3" and "4" become CC, BI and P, and any other non-blank code becomes
                // NIF.
                switch (entity.IdentityDocTypeLocal)
                {
                    case "1":
                        entity.VatNo = entity.IdentityDocNumber;
                        break;
                    case "2":
                        entity.IdentityDocType = IdentityDocumentType.CC;
                        break;
                    case "3":
                        entity.IdentityDocType = IdentityDocumentType.BI;
                        break;
                    case "4":
                        entity.IdentityDocType = IdentityDocumentType.P;
                        break;
                    default:
                        entity.IdentityDocType = IdentityDocumentType.NIF;
                        break;
                }
            }

            // converter de masculino, feminino e indefinido
            if (!string.IsNullOrWhiteSpace(entity.SexLocal))
            {
                // The comparison ignores case, so "MASCULINO" also gives Male. Any value other
                // than the two names leaves Sex unchanged.
                if (entity.SexLocal.Equals("Masculino", StringComparison.CurrentCultureIgnoreCase))
                {
                    entity.Sex = GenderType.Male;
                }
                else if (entity.SexLocal.Equals("Feminino", StringComparison.CurrentCultureIgnoreCase))
                {
                    entity.Sex = GenderType.Femail;
                }
            }
        }

        /// <summary>
        /// Builds a new XISConnectEntity from a local item by copying the shared fields and then
        /// writing the service's coded strings. createContacts adds the five contact entries. Every
        /// result gets two identifications and one external-system entry.
        /// </summary>
        public XISConnectEntity TranslateFieldsFromEsport(IDataEntity item, bool createContacts = false)
        {
            var xConnectEntity = new XISConnectEntity
            {
                AddressFirst = item.AddressFirst,
                AddressSecond = item.AddressSecond,
                BirthDay = item.BirthDay,
                CardNumber = item.CardNumber,
                Country = item.Country,
                EmailFirst = item.EmailFirst,
                EmailSecond = item.EmailSecond,
                ExternalID = item.ExternalID,
                FullName = item.FullName,
                IBAN = item.IBAN,
                ID = item.ID,
                IdentityDocNumber = item.IdentityDocNumber,
                IdentityDocType = item.IdentityDocType,
                Locality = item.Locality,
                MaritalStatus = item.MaritalStatus,
                MemberID = item.MemberID,
                PhoneFirst = item.PhoneFirst,
                PhoneSecond = item.PhoneSecond,
                Photo = item.Photo,
                PostalCode = item.PostalCode,
                Sex = item.Sex,
                ShortName = item.CardNumber,
                VatNo = item.VatNo
            };

            // A blank ExternalID leaves Key unset, so a new entity goes out without a key.
            if (!string.IsNullOrWhiteSpace(item.ExternalID))
            {
                xConnectEntity.Key = item.ExternalID;
            }

            // Every entity is sent with category "4". PersonType is "1" only when the item's
            // EntityType is Entidade, and "2" in every other case.
            xConnectEntity.EntityCategory = "4";
            // 1 - Pessoa Coletiva
            // 2 - Pessoa Fisica
            xConnectEntity.PersonType = item.EntityType == EntityClass.Entidade ? "1" : "2";
            if (xConnectEntity.BirthDay.HasValue)
            {
                // The date goes out in ISO form with no time, so 5 March 1990 becomes
                // "1990-03-05".
                xConnectEntity.BirthDayLocal = xConnectEntity.BirthDay.Value.ToString("yyyy-MM-dd");
            }

            // status de casamento, mais seria facil com string..
            if (xConnectEntity.MaritalStatus == MaritalStatusType.Undefined)
            {
                xConnectEntity.MaritalStatusLocal = "Indeterminado";
            }
            else
            {
                xConnectEntity.MaritalStatusLocal = "Indeterminado";
            }

            // A VatNo that is a valid NIF for the item's country always wins: it is sent as code
            // "1", whatever IdentityDocType says.
            if (FieldValidationUtilities.IsValidNIF(item.Country, item.VatNo))
            {
                // tenho um NIF gravado
                xConnectEntity.IdentityDocTypeLocal = "1";
                xConnectEntity.IdentityDocNumber = item.VatNo;
            }
            else
            {
                // identificao no caso nao ser um NIF
                switch (xConnectEntity.IdentityDocType)
                {
                    // At this point VatNo has already failed validation, so ResolveIdentityNumber
                    // returns IdentityDocNumber if that is a valid NIF, and "000000000" otherwise.
                    case IdentityDocumentType.NIF:
                        xConnectEntity.IdentityDocTypeLocal = "1";
                        // mandar 0u valor diferente de 9 ou 12, de digitos
                        xConnectEntity.IdentityDocNumber = this.ResolveIdentityNumber(item);
                        break;
                    // For CC, BI and P only the code changes, and the number stays the
                    // IdentityDocNumber copied from the item.
                    case IdentityDocumentType.CC:
                        xConnectEntity.IdentityDocTypeLocal = "2";
                        break;
                    case IdentityDocumentType.BI:
                        xConnectEntity.IdentityDocTypeLocal = "3";
                        break;
                    case IdentityDocumentType.P:
                        xConnectEntity.IdentityDocTypeLocal = "4";
                        break;
                    default:
                        // mapear qualquer outro tipo para NIF
                        xConnectEntity.IdentityDocType = IdentityDocumentType.NIF;
                        // Sent as type "1" with a zero number; VatNo keeps its value.
                        xConnectEntity.IdentityDocTypeLocal = "1";
                        xConnectEntity.IdentityDocNumber = "000000000";
                        break;
                }
            }

            // Any value other than Male or Femail clears SexLocal to null.
            switch (xConnectEntity.Sex)
            {
                case GenderType.Male:
                    xConnectEntity.SexLocal = "Masculino";
                    break;
                case GenderType.Femail:
                    xConnectEntity.SexLocal = "Feminino";
                    break;
                default:
                    xConnectEntity.SexLocal = null;
                    break;
            }

            // The item's own ID is sent as the ESPORT system's ID. This new one-element list
            // replaces any external systems the entity had.
            var systems = new XISConnectEntityOtherSystem
            {
                SystemName = "ESPORT",
                SystemID = item.ID
            };
            xConnectEntity.ExternalSystems = new List<XISConnectEntityOtherSystem>() { systems };

            // Only when contacts are requested does the entity get contact entries.
            if (createContacts)
            {
                xConnectEntity.Contacts = this.CreateContacts(item);
            }

            // enviar valores da identificacao
            // 1. Numero do socio SOCIO
            // 2. Numero do cartao USOCIO

            if (!string.IsNullOrWhiteSpace(item.CardNumber))
            {
                // The "eSport" identification is always added, with a single space when there is
                // no card number.
                xConnectEntity.Identifications = this.CreateIdentifications(xConnectEntity.Identifications, "eSport", item.CardNumber);
            }
            else
            {
                xConnectEntity.Identifications = this.CreateIdentifications(xConnectEntity.Identifications, "eSport", SPACE);
            }

            // NSocio carries the member number only when it is set and differs from the card
            // number. For example, card "123" with member "123" sends "123" for eSport and a space
            // for NSocio.
            if (!string.IsNullOrWhiteSpace(item.MemberID) && item.MemberID != item.CardNumber)
            {
                xConnectEntity.Identifications = this.CreateIdentifications(xConnectEntity.Identifications, "NSocio", item.MemberID);
            }
            else
            {
                xConnectEntity.Identifications = this.CreateIdentifications(xConnectEntity.Identifications, "NSocio", SPACE);
            }

            return xConnectEntity;
        }

        /// <summary>
        /// Appends one identification of the given type name, with number type "0", and returns the
        /// list. A null list is replaced by a new one-element list. Otherwise the given list is
        /// changed in place and returned.
        /// </summary>
        private List<XISConnectEntityIdentification> CreateIdentifications(List<XISConnectEntityIdentification> identifications, string type, string value)
        {
            var identification = new XISConnectEntityIdentification()
            {
                Number = value,
                IdentificationNumberType = "0",
                IdentificationNumberTypeName = type,
                IdentificationNumberTypeShortName = type
            };
            if (identifications == null)
            {
                identifications = new List<XISConnectEntityIdentification>()
                {
                    identification
                };
            }
            else
            {
                identifications.Add(identification);
            }
            return identifications;
        }

        /// <summary>
        /// Applies only to items whose type is NIF and prefers VatNo over IdentityDocNumber.
        /// Whichever of them first validates for the item's country is returned. If neither does,
        /// or the type is not NIF, the result is "000000000".
        /// </summary>
        private string ResolveIdentityNumber(IDataEntity item)
        {
            string result = "000000000";
            if (item.IdentityDocType == IdentityDocumentType.NIF)
            {
                if (FieldValidationUtilities.IsValidNIF(item.Country, item.VatNo))
                {
                    result = item.VatNo;
                }
                else if (FieldValidationUtilities.IsValidNIF(item.Country, item.IdentityDocNumber))
                {
                    result = item.IdentityDocNumber;
                }
            }
            return result;
        }

        /// <summary>
        /// Always returns five entries in this order: the address, the main and second phone, and
        /// the main and second email. The address is sent even when its fields are empty.
        /// </summary>
        private List<XISConnectContactInfo> CreateContacts(IDataEntity item)
        {
            var contacts = new List<XISConnectContactInfo>();

            // Postal contact type "1". Place takes the locality, City takes the district, and Info
            // and Info2 take the two address lines.
            var address = new XISConnectContactInfo
            {
                ContactType = "1",
                Designation = "Principal",
                Info = item.AddressFirst,
                Info2 = item.AddressSecond,
                StreetType = item.StreetType,
                Place = item.Locality,
                City = item.District,
                ZipCode = item.PostalCode,
                Country = item.Country,
            };
            contacts.Add(address);

            // A blank phone becomes a type "3" entry flagged for removal with a space as its Info.
            // A non-blank phone is sent as it is, and the default value passed is ignored.
            var firtPhone = !string.IsNullOrWhiteSpace(item.PhoneFirst) ?
                this.CreateSimpleContact("3", item.PhoneFirst, "Principal", "Telefone Principal", false, " ") :
                this.CreateSimpleContact("3", item.PhoneFirst, "Principal", "Telefone Principal", true, SPACE);
            contacts.Add(firtPhone);

            var secondPhone = !string.IsNullOrWhiteSpace(item.PhoneSecond) ?
                this.CreateSimpleContact("3", item.PhoneSecond, "Secundário", "Telefone Secundário", false, " ") :
                this.CreateSimpleContact("3", item.PhoneSecond, "Secundário", "Telefone Secundário", true, SPACE);
            contacts.Add(secondPhone);

            // Emails use type "5". A blank email is flagged for removal and carries DUMMY_EMAIL as
            // its Info.
            var firstEmail = !string.IsNullOrWhiteSpace(item.EmailFirst) ?
                this.CreateSimpleContact("5", item.EmailFirst, "Principal", "Email Principal", false, " ") :
                // forcar envio de um email vazio para eliminar o contacto.
                this.CreateSimpleContact("5", item.EmailFirst, "Principal", "Email Principal", true, DUMMY_EMAIL);
            contacts.Add(firstEmail);

            var secondEmail = !string.IsNullOrWhiteSpace(item.EmailSecond)
                ? this.CreateSimpleContact("5", item.EmailSecond, "Secundário", "Email Secundário", false, " ")
                : this.CreateSimpleContact("5", item.EmailSecond, "Secundário", "Email Secundário", true, DUMMY_EMAIL);
            contacts.Add(secondEmail);

            if (contacts.Count == 0)
            {
                contacts = null;
            }

            return contacts;
        }

        /// <summary>
        /// Builds a phone or email contact. defaultValue is used only when remove is true, and it
        /// then replaces info.
        /// </summary>
        private XISConnectContactInfo CreateSimpleContact(string contactType, string info, string designation, string description, bool remove = false, string defaultValue = " ")
        {
            var contact = new XISConnectContactInfo()
            {
                ContactType = contactType,
                Info = info,
                Designation = designation,
                Description = description
            };

            if (remove == true)
            {
                contact.IsForRemove = true;
                contact.Info = defaultValue;
            }

            return contact;
        }

        /// <summary>
        /// Turns null, empty or whitespace-only text into null and passes any other value through
        /// unchanged.
        /// </summary>
        private string SetValueIfExists(string value)
        {
            string result = null;

            if (!string.IsNullOrWhiteSpace(value))
            {
                result = value;
            }

            return result;
        }
    }
}
