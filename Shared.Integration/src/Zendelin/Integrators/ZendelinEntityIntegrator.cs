/*
 * Converts between generic IDataEntity records and entity records held by an external system, with
 * adapters doing the remote calls and translators mapping the fields each way. Get and List look
 * entities up by tax number (NIF) and translate them. Insert first checks through Get whether the
 * tax number already exists, then either inserts or updates using the existing record's IDs.
 * Update goes straight to the adapter update. After a non-empty write result, GetResidMoradaId
 * queries that number and the returned result becomes "number.mora". Delete, both Find overloads
 * and GetAsync throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shared.Integration.Zendelin.Adapters;
using Shared.Integration.Zendelin.Data;
using Shared.Integration.Zendelin.Translators;
using Shared.Integration.Common;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Integrators
{
    /// <summary>
    /// Integrator implementation resposible for get the instance of an data entity instance from the external types list.
    /// </summary>
    public class ZendelinEntityIntegrator : IIntegrator<IDataEntity>
    {
        /// <summary>
        /// The logger writer
        /// </summary>
        private LogWriter logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZendelinEntityIntegrator"/> class.
        /// </summary>
        public ZendelinEntityIntegrator()
        {
            // Insert writes its progress entries to Log/Zendelin.log under the application base
            // directory.
            logger = new LogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "Zendelin.log"), 5);
        }

        /// <summary>
        /// Get the Entity with the specified vat.
        /// </summary>
        /// <param name="vat">The vat.</param>
        /// <returns></returns>
        public IDataEntity Get(string vat)
        {
            // Stays null when the adapter finds no entity for the tax number, so callers get null
            // rather than an empty entity.
            IDataEntity toReturn = null;

            var adapter = new ZendelinGrlInsertAdapter();
            var entity = adapter.GetEntityByNif(vat);


            if (entity != null)
            {
                var translator = new ZendelinEntityToDataEntityTranslator();
                toReturn = translator.Translate(entity, false);
            }

            return toReturn;
        }

        /// <summary>
        /// Inserts the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public IOperationResult Insert(IDataEntity item)
        {
            ZendelinGrlEntity data = null;
            // If translation yields null, this object is returned as constructed, without any
            // IsSuccess assignment in this method.
            OperationResult toReturn = new OperationResult ();
            string result = string.Empty;

            var translator = new DataEntityToZendelinEntityTranslator();
            data = translator.Translate(item, false);

            if (data != null)
            {
                var adapter = new ZendelinGrlInsertAdapter();

                // A blank tax number skips both insert and update, so result stays empty and the
                // else branch below reports failure.
                if (!string.IsNullOrWhiteSpace(data.GrlNumContrib))
                {
                    logger.LogEntry($@"Insert. NIF {data.GrlNumContrib}");
                    
                    // check if entity index alrady exist
                    var existing = Get(data.GrlNumContrib);
                    // No match by tax number means a new record is created; otherwise the existing
                    // one is updated in place.
                    if (existing == null)
                    {
                        logger.LogEntry($@"Insert.Get. NIF {data.GrlNumContrib} não existe.");

                        result = adapter.GrlInsertEntity(data);

                        logger.LogEntry($@"Insert.Result. NIF {data.GrlNumContrib} NumFEnti {result}.");
                    }
                    else
                    {
                        logger.LogEntry($"Insert.Get. NIF {data.GrlNumContrib} existe.");

                        // try to set the GrlNumFEnti with external ID value from the existing entity.
                        var splittedID = existing.ExternalID.Split('.');
                        // ExternalID is read as "numFEnti.numMora". For example, "123.4" sets
                        // GrlNumFEnti to 123 and GrlNumMora to 4. A part that is missing or not an
                        // integer leaves the translated value unchanged.
                        if (splittedID != null && splittedID.Length > 0 && int.TryParse(splittedID[0], out int newValue))
                        {
                            data.GrlNumFEnti = newValue;
                        }

                        // try to set the GrlNumMora with external ID value from the existing entity.
                        if (splittedID != null && splittedID.Length > 1 && int.TryParse(splittedID[1], out int newValue2))
                        {
                            data.GrlNumMora = newValue2;
                        }

                        logger.LogEntry($"Insert.Update NIF {data.GrlNumContrib}");

                        result = adapter.GrlUpdatetEntity(data);

                        logger.LogEntry($"Insert.Update.Result. NIF {data.GrlNumContrib} NumFEnti {result}.");
                    }
                }

                // sucess
                if (!string.IsNullOrWhiteSpace(result))
                {
                    // Success needs a non-negative mora number. For example, result "123" with
                    // mora 0 becomes "123.0". If the lookup returns -1, Result is never set and
                    // IsSuccess keeps its initial value.
                    var residId = GetResidMoradaId(result);
                    if (residId >= 0)
                    {
                        result = string.Join(".", result, residId);
                        toReturn.IsSuccess = true;
                        toReturn.Result = result;
                    }
                }
                else
                {
                    // Reached when the adapter call returned an empty or whitespace string, or
                    // when no call was made at all.
                    toReturn.IsSuccess = false;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Lists the specified arguments.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns></returns>
        public IEnumerable<IDataEntity> List(params string[] args)
        {
            var toReturn = new List<IDataEntity>();

            var adapter = new ZendelinGrlInsertAdapter();

            // Only the first argument is used as the tax number. A null or empty args array passes
            // null to the adapter.
            var entityList = adapter.GetEntitiesListByNif(args?.FirstOrDefault());
            if (entityList != null && entityList.Any())
            {
                var translator = new ZendelinEntityToDataEntityTranslator();

                foreach (var entity in entityList)
                {
                    // Each translated entity is added as returned, with no check on the
                    // translator's output.
                    toReturn.Add(translator.Translate(entity, false));
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Updates the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public IOperationResult Update(IDataEntity item)
        {
            ZendelinGrlEntity data = null;
            OperationResult toReturn = new OperationResult();
            string result = string.Empty;

            var translator = new DataEntityToZendelinEntityTranslator();
            data = translator.Translate(item, false);

            if (data != null)
            {
                var adapter = new ZendelinGrlInsertAdapter();

                // Update calls the update operation of the adapter with no prior lookup by tax
                // number, unlike Insert.
                result = adapter.GrlUpdatetEntity(data);


                if (!string.IsNullOrWhiteSpace(result))
                {
                    // Same completion as Insert: a non-empty result is extended with the mora
                    // number only when that number is non-negative.
                    var residId = GetResidMoradaId(result);
                    if (residId >= 0)
                    {
                        result = string.Join(".", result, residId);
                        toReturn.IsSuccess = true;
                        toReturn.Result = result;
                    }
                }
                else
                {
                    toReturn.IsSuccess = false;
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Returns the GrlNumMora of the entity found for the given number, or -1 when the query
        /// returns nothing. The value -1 is what the callers treat as failure.
        /// </summary>
        public int GetResidMoradaId(string numFenti)
        {
            var toReturn = -1;
            ZendelinGrlEntity entidadeResult = null;

            // Reads whatever session values the authentication adapter currently holds statically;
            // this method does not authenticate by itself.
            var sessionID = ZendelinAuthenticationAdapter.SessionID;
            var sessionTokenID = ZendelinAuthenticationAdapter.SessionTokenID;

            // consultar GrlEntArea. Chamada de acordo com seu preenchimento
            var consultAdapter = new ZendelinGrlConsultAdapter();

            // Only the entity number is supplied; the two other lookup arguments are passed as
            // null.
            entidadeResult = consultAdapter.GrlEntArea(numFenti, null, null, sessionID, sessionTokenID);

            if (entidadeResult != null)
            {
                toReturn = entidadeResult.GrlNumMora;
            }

            return toReturn;
        }
    
        public IOperationResult Delete(IDataEntity item)
        {
            // Deleting is not offered by this integrator; callers of the interface get
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public IDataEntity Find(params string[] args)
        {
            throw new NotSupportedException();
        }

        public IDataEntity Find(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No asynchronous lookup exists here; the synchronous Get is the only way to read a single
        /// entity.
        /// </summary>
        public System.Threading.Tasks.Task<IDataEntity> GetAsync(string id)
        {
            throw new NotSupportedException();
        }
    }
}
