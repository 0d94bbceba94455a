/*
 * Chooses and caches the external integration connectors for person and entity records and for
 * invoices, and converts local records into the shared data entity shape. Each static property
 * builds a short-lived Integration instance on first use. That instance reads a block of seven
 * spoconf rows, turns them into service credentials, stores them in Configuration and picks a
 * connector by the system name in the first row. The invoice property resolves the data connector
 * before its own, so the data credentials are in Configuration first. The remaining methods turn
 * person or entity records into DataEntity objects and store an external identifier on either kind
 * of record.
 */
using System;
using System.Linq;

using ESPORT.DataModel;
using ESPORT.BLLv3.Integration.Data;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.Common;
using Shared.Integration.Enums;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Integration
{
    public class Integration : BaseManager
    {
        #region Declarations...

        /// <summary>
        /// Cached connectors, shared process-wide through static fields; each stays null until a
        /// load returns a connector.
        /// </summary>
        private static IDataIntegrator dataIntegrator = null;
        private static IInvoiceIntegrator invoiceIntegrator = null;
        public static DataAccessAdapter DataAdapter = new DataAccessAdapter();

        #endregion Declarations...

        #region Properties...

        public static IDataIntegrator DataIntegrator
        {
            get
            {
                // A null result is not cached, so while the configuration is missing or
                // incomplete, every read queries the settings again.
                if (dataIntegrator == null)
                {
                    // The throwaway instance exists only to run the load; the connector it returns
                    // is kept after the instance is disposed.
                    using (var integrationManager = new Integration())
                    {
                        dataIntegrator = integrationManager.LoadDataIntegrator();
                    }
                }

                return dataIntegrator;
            }
        }

        #endregion Properties...

        #region Methods...

        public IDataIntegrator LoadDataIntegrator()
        {
            IDataIntegrator integratorToLoad = null;

            // Ordering by id makes array positions match settings: 0 is the system name, 1 the
            // endpoint, 2 the user, 3 the password, 4 the token, 5 the seed and 6 the
            // semicolon-separated extras.
            spoconf[] dataIntegrationConfig = db.spoconf.Where(e => (e.spo_id >= 700) && (e.spo_id <= 706)).OrderBy(e => e.spo_id).ToArray();

            // Exactly seven rows are required; if any id between 700 and 706 is absent, the count
            // falls short and no connector is loaded.
            if ((dataIntegrationConfig != null) && (dataIntegrationConfig.Length == 7))
            {
                // The first row names the external system; a blank value stops here without
                // touching Configuration.
                string integrationMethod = dataIntegrationConfig[0].spo_valor;

                if (!string.IsNullOrWhiteSpace(integrationMethod))
                {
                    var dataintegrationCredentials = LoadDataIntegrationCredentials(dataIntegrationConfig);

                    // Null means building the credentials threw, for example on an endpoint that
                    // is not a valid absolute URI, and then no connector is chosen.
                    if (dataintegrationCredentials != null)
                    {
                        // Credentials are published before the switch, so Configuration holds them
                        // even when the system name matches no case below.
                        Configuration.DataIntegrationConfig = dataintegrationCredentials;

                        // Matching is exact and case-sensitive, and there is no default: "fcp" or
                        // an unlisted name returns null, as do IPDJ_BDU and WSPRI.
                        switch (integrationMethod)
                        {
                            case "XISConnect":
                                integratorToLoad = new Shared.Integration.XISConnect.Integrators.XISConnectDataIntegrator();
                                break;

                            case "LORRIRIA":
                                integratorToLoad = new Shared.Integration.Lorriria.Integrators.LorririaDataIntegrator(); 
                                break;

                            case "ZENDELIN":
                                integratorToLoad = new Shared.Integration.Zendelin.Integrators.ZendelinDataIntegrator(); 
                                break;

                            case "IPDJ_BDU":
                                integratorToLoad = null;
                                break;
                            
                            case "WSPRI":
                                integratorToLoad = null;
                                break;

                            case "FCP":
                                integratorToLoad = new Shared.Integration.FCP.FCPDataIntegrator();
                                break;
                        }
                    }
                }
            }

            return integratorToLoad;
        }

        #endregion Methods...

        #region Properties..

        public static IInvoiceIntegrator InvoiceIntegrator
        {
            get
            {
                // As with the data connector, a null load leaves the cache empty and the next read
                // tries again.
                if (invoiceIntegrator == null)
                {
                    // The ERP clients reach their customer area (GetEntity, InsertEntity) with the data settings (700-706).
                    var customerArea = DataIntegrator;
                    using (var integrationManager = new Integration())
                    {
                        invoiceIntegrator = integrationManager.LoadInvoiceIntegrator();
                    }
                }

                return invoiceIntegrator;
            }
        }

        #endregion Properties..

        #region Methods...

        public IInvoiceIntegrator LoadInvoiceIntegrator()
        {
            IInvoiceIntegrator integratorToLoad = null;

            // Uses the same seven-position layout as the data block, taken from ids 710 to 716.
            spoconf[] invoiceIntegrationConfig = db.spoconf.Where(e => (e.spo_id >= 710) && (e.spo_id <= 716)).OrderBy(e => e.spo_id).ToArray();

            if ((invoiceIntegrationConfig != null) && (invoiceIntegrationConfig.Length == 7))
            {
                string integrationMethod = invoiceIntegrationConfig[0].spo_valor;

                if (!string.IsNullOrWhiteSpace(integrationMethod))
                {
                    var dataintegrationCredentials = LoadInvoiceIntegrationCredentials(invoiceIntegrationConfig);

                    if (dataintegrationCredentials != null)
                    {
                        // Stored in its own Configuration slot, so data and invoice credentials
                        // are held side by side.
                        Configuration.InvoiceIntegrationConfig = dataintegrationCredentials;

                        // Only LORRIRIA and ZENDELIN produce an invoice connector. WSPRI and unknown
                        // names return null.
                        switch (integrationMethod)
                        {
                            case "LORRIRIA":
                                integratorToLoad = new Shared.Integration.Lorriria.Integrators.LorririaInvoiceIntegrator(); 
                                break;

                            case "ZENDELIN":
                                integratorToLoad = new Shared.Integration.Zendelin.Integrators.ZendelinInvoiceIntegrator();
                                break;

                            case "WSPRI":
                                integratorToLoad = null;
                                break;
                        }
                    }
                }
            }

            return integratorToLoad;
        }

        /// <summary>
        /// Copies a person record into a personal DataEntity; the VAT number also fills
        /// IdentityDocNumber, and the document type and marital status are always NA.
        /// </summary>
        public IDataEntity GetDataEntity(spoindividuos personFile)
        {
            var dataEntity = new DataEntity();

            dataEntity.ID = personFile.ind_id.ToString();
            dataEntity.EntityType = EntityClass.Personal;
            dataEntity.Country = personFile.ind_pais;
            // The stored country is matched against the alpha-2 code column; FullCountry gets that
            // row's description, or null when no country row has the code.
            dataEntity.FullCountry = db.spopaises.FirstOrDefault(e => (e.pai_ISO31661_alpha_2 == personFile.ind_pais))?.pai_descricao;
            dataEntity.VatNo = personFile.ind_ncont;
            dataEntity.BirthDay = personFile.ind_dtnasc;
            dataEntity.FullName = personFile.ind_nome;
            dataEntity.ShortName = personFile.ind_nomecartao;
            dataEntity.EmailFirst = personFile.ind_email;
            dataEntity.EmailSecond = personFile.ind_email1;
            dataEntity.PhoneFirst = personFile.ind_telemovel1;
            dataEntity.PhoneSecond = personFile.ind_telemovel2;
            dataEntity.IdentityDocType = IdentityDocumentType.NA;
            dataEntity.IdentityDocNumber = personFile.ind_ncont;
            // A blank value gives NA and "M" in any case gives Male; every other value, such as
            // "F" or "X", gives Female.
            dataEntity.Sex = string.IsNullOrWhiteSpace(personFile.ind_sexo) ? GenderType.NA :
                                 personFile.ind_sexo.Equals("M", StringComparison.InvariantCultureIgnoreCase) ? GenderType.Male : GenderType.Female;
            dataEntity.MaritalStatus = MaritalStatusType.NA;
            dataEntity.ExternalID = personFile.ind_externalid;
            dataEntity.IBAN = personFile.ind_nib;
            dataEntity.AddressFirst = personFile.ind_morada1;
            dataEntity.AddressSecond = personFile.ind_morada2;
            dataEntity.PostalCode = personFile.ind_codpostal;
            // The member number's text form, or null when the record has none.
            dataEntity.MemberID = personFile.ind_socion != null ? personFile.ind_socion.ToString() : null;

            return dataEntity;
        }

        /// <summary>
        /// The entity counterpart leaves FullCountry unset and BirthDay null, fixes sex and marital
        /// status at NA, and takes ShortName from ent_sigla.
        /// </summary>
        public IDataEntity GetDataEntity(spoentidades entityFile)
        {
            var dataEntity = new DataEntity();

            dataEntity.ID = entityFile.ent_id.ToString();
            dataEntity.EntityType = EntityClass.Entity;
            dataEntity.Country = entityFile.ent_pais;
            dataEntity.VatNo = entityFile.ent_ncont;
            dataEntity.BirthDay = null;
            dataEntity.FullName = entityFile.ent_nome;
            dataEntity.ShortName = entityFile.ent_sigla;
            dataEntity.EmailFirst = entityFile.ent_email;
            dataEntity.EmailSecond = entityFile.ent_email1;
            dataEntity.PhoneFirst = entityFile.ent_telefone;
            dataEntity.PhoneSecond = entityFile.ent_telefone1;
            dataEntity.IdentityDocType = IdentityDocumentType.NA;
            dataEntity.IdentityDocNumber = entityFile.ent_ncont;
            dataEntity.Sex = GenderType.NA;
            dataEntity.MaritalStatus = MaritalStatusType.NA;
            dataEntity.ExternalID = entityFile.ent_externalid;
            dataEntity.IBAN = entityFile.ent_nib;
            dataEntity.AddressFirst = entityFile.ent_morada1;
            dataEntity.AddressSecond = entityFile.ent_morada2;
            dataEntity.PostalCode = entityFile.ent_codpostal;
            dataEntity.MemberID = entityFile.ent_socion != null ? entityFile.ent_socion.ToString() : null;

            return dataEntity;
        }

        /// <summary>
        /// Find looks the id up by primary key in the entity or person table, as chosen by
        /// isEntity. An id that matches nothing returns null rather than throwing.
        /// </summary>
        public IDataEntity GetDataEntity(Guid id, bool isEntity = false)
        {
            IDataEntity dataEntity = null;

            if (isEntity)
            {
                var entityFile = db.spoentidades.Find(id);

                if (entityFile != null)
                    dataEntity = GetDataEntity(entityFile);
            }
            else
            {
                var personFile = db.spoindividuos.Find(id);

                if (personFile != null)
                    dataEntity = GetDataEntity(personFile);
            }

            return dataEntity;
        }

        /// <summary>
        /// Returns false when no person has the id and true after the save; database errors reach
        /// the caller. SaveChanges also commits any other pending changes tracked by the same
        /// context.
        /// </summary>
        public bool SetIndExternalID(Guid indId, string externalId)
        {
            bool result = false;

            try
            {
                var indFile = db.spoindividuos.FirstOrDefault(e => (e.ind_id == indId));

                if (indFile != null)
                {
                    indFile.ind_externalid = externalId;
                    db.SaveChanges();

                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Same contract as SetIndExternalID, applied to entity records and ent_externalid.
        /// </summary>
        public bool SetEntExternalID(Guid entId, string externalId)
        {
            bool result = false;

            try
            {
                var entFile = db.spoentidades.FirstOrDefault(e => (e.ent_id == entId));

                if (entFile != null)
                {
                    entFile.ent_externalid = externalId;
                    db.SaveChanges();

                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        #endregion Methods...

        #region Methods - Auxiliary...

        /// <summary>
        /// Maps the seven ordered rows to credentials by position. Any exception while building is
        /// swallowed and yields null, which the caller treats as no configuration; new Uri on a
        /// null, relative or malformed endpoint is one such case.
        /// </summary>
        private IServiceCredentials LoadDataIntegrationCredentials(spoconf[] dataIntegrationConfig)
        {
            IServiceCredentials dataintegrationCredentials = null;

            try
            {
                // Additions splits row 6 on semicolons, so "A;B" gives two items. Identity is the
                // first item starting with "Identity", passed to StringUtilities.GetValueFromPair.
                // A null row 6 leaves Additions null and hands null to GetValueFromPair.
                dataintegrationCredentials = new IntegrationServiceCredentials()
                {
                    System = dataIntegrationConfig[0].spo_valor,
                    EndPointUri = new Uri(dataIntegrationConfig[1].spo_valor),
					EndPointString = dataIntegrationConfig[1].spo_valor,
                    UserName = dataIntegrationConfig[2].spo_valor,
                    Password = dataIntegrationConfig[3].spo_valor,
                    Token = dataIntegrationConfig[4].spo_valor,
					Seed = dataIntegrationConfig[5].spo_valor,
                    Additions = dataIntegrationConfig[6].spo_valor?.Split(';'),
                    Identity = StringUtilities.GetValueFromPair(dataIntegrationConfig[6].spo_valor?.Split(';')?.FirstOrDefault(e => e.StartsWith("Identity")))
                };
            }
            catch (Exception)
            {
                dataintegrationCredentials = null;
            }

            return dataintegrationCredentials;
        }

        /// <summary>
        /// Mirrors LoadDataIntegrationCredentials for rows 710 to 716, with the same positions and
        /// the same null result on any failure.
        /// </summary>
        private IServiceCredentials LoadInvoiceIntegrationCredentials(spoconf[] invoiceIntegrationConfig)
        {
            IServiceCredentials dataintegrationCredentials = null;

            try
            {
                dataintegrationCredentials = new IntegrationServiceCredentials()
                {
                    System = invoiceIntegrationConfig[0].spo_valor,
                    EndPointUri = new Uri(invoiceIntegrationConfig[1].spo_valor),
					EndPointString = invoiceIntegrationConfig[1].spo_valor,
                    UserName = invoiceIntegrationConfig[2].spo_valor,
                    Password = invoiceIntegrationConfig[3].spo_valor,
                    Token = invoiceIntegrationConfig[4].spo_valor,
					Seed = invoiceIntegrationConfig[5].spo_valor,
					Additions = invoiceIntegrationConfig[6].spo_valor?.Split(';'),
                    Identity = StringUtilities.GetValueFromPair(invoiceIntegrationConfig[6].spo_valor?.Split(';')?.FirstOrDefault(e => e.StartsWith("Identity")))
                };
            }
            catch (Exception)
            {
                dataintegrationCredentials = null;
            }

            return dataintegrationCredentials;
        }
        #endregion Methods - Auxiliary...
    }
}
