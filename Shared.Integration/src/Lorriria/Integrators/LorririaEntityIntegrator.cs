/*
 * Bridges generic IDataEntity records to Lorriria GRL entities looked up by tax number (NIF).
 * Reads go through LorririaGrlInsertAdapter and a Lorriria-to-data translator, while writes
 * translate the other way and then call the adapter's insert or update. After a write, the
 * returned entity number is used for a consult call that fetches its address id, and the two are
 * joined as "number.addressId" into the operation result. Delete, both Find overloads and GetAsync
 * throw NotSupportedException.
 */
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Data;
using Shared.Integration.Lorriria.Translators;
using Shared.Integration.Common;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Shared.Integration.Lorriria.Integrators {
    /// <summary>
    /// The Lorriria entity integrator.
    /// </summary>
    public class LorririaEntityIntegrator : IIntegrator<IDataEntity> {
        #region private vars
        /// <summary>
        /// The logger.
        /// </summary>
        private LogWriter logger;

        #endregion private vars

        #region constructor
        public LorririaEntityIntegrator() {
            // Writes to Log/LORRIRIA.log under the application base directory. The second argument, 5,
            // is passed through to LogWriter as given.
            this.logger = new LogWriter(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "LORRIRIA.log"), 5);
        }

        #endregion constructor

        /// <summary>
        /// Looks up by NIF through the adapter and translates the match; returns null when nothing
        /// is found, which Insert relies on to choose between inserting and updating.
        /// </summary>
        public IDataEntity Get(string vat ) {
            IDataEntity item = null;


            LorririaGrlInsertAdapter grlInsertAdapter = new LorririaGrlInsertAdapter();
            var ent = grlInsertAdapter.GetEntityByNif(vat);
            if (ent != null) {
                LorririaEntityToDataEntityTranslator translator = new LorririaEntityToDataEntityTranslator();
                item = (IDataEntity)translator.Translate(ent);
            }

            return item;
        }

        /// <summary>
        /// Acts as an upsert keyed on GrlNumContrib: an unknown NIF is inserted, and a known one is
        /// updated after the stored ids are copied over. If the translator yields null, the fresh
        /// result is returned untouched. If GrlNumContrib is blank, nothing is written and
        /// IsSuccess is set to false.
        /// </summary>
        public IOperationResult Insert(IDataEntity item) {
            LorririaGrlEntity lorririaEnt = null;
            OperationResult opRes = new OperationResult();
            string resultStr = string.Empty;

            DataEntityToLorririaEntityTranslator dataEntToLorririaEntTrans = new DataEntityToLorririaEntityTranslator();
            lorririaEnt = (LorririaGrlEntity)dataEntToLorririaEntTrans.Translate(item);
            if (lorririaEnt != null) {
                LorririaGrlInsertAdapter grlInsertAdapter = new LorririaGrlInsertAdapter();

                // verificar se existe
                if (!string.IsNullOrWhiteSpace(lorririaEnt.GrlNumContrib)) {
                    this.logger.LogEntry($"Insert. NIF {lorririaEnt.GrlNumContrib}");
                    // The existence check goes through Get, so an extra adapter lookup and a
                    // translation run before any write.
                    IDataEntity ent = this.Get(lorririaEnt.GrlNumContrib);
                    if (ent == null) {
                        this.logger.LogEntry($"Insert.Get. NIF {lorririaEnt.GrlNumContrib} não existe.");
                        resultStr = grlInsertAdapter.GrlInsertEntity(lorririaEnt); 
                        this.logger.LogEntry($"Insert.Result. NIF {lorririaEnt.GrlNumContrib} NumFEnti {resultStr}.");

                    } else {
                        this.logger.LogEntry($"Insert.Get. NIF {lorririaEnt.GrlNumContrib} existe.");
                        // Update

                        // ID = mainId.residenceId
                        string[] ids = ent.ExternalID.Split('.');
                        int mainId;
                        // ExternalID is read as "mainId.residenceId"; for example, "123.4" sets
                        // GrlNumFEnti to 123 here and GrlNumMora to 4 below. A part that is
                        // missing or does not parse leaves the translated value in place.
                        if(ids != null && ids.Length > 0 && int.TryParse(ids[0], out mainId)) {
                            lorririaEnt.GrlNumFEnti = mainId;
                        }

                        int resid;
                        if (ids != null && ids.Length > 1 && int.TryParse(ids[1], out resid)) {
                            lorririaEnt.GrlNumMora = resid;
                        }
                        this.logger.LogEntry($"Insert.Update NIF {lorririaEnt.GrlNumContrib}");
                        resultStr = grlInsertAdapter.GrlUpdatetEntity(lorririaEnt);
                        this.logger.LogEntry($"Insert.Update.Result. NIF {lorririaEnt.GrlNumContrib} NumFEnti {resultStr}.");
                    }
                }

                // An empty string from the adapter counts as failure. Otherwise the entity number
                // is used to fetch the address id; if that lookup gives -1, IsSuccess and Result
                // keep the values OperationResult started with.
                if (!string.IsNullOrWhiteSpace(resultStr)) {
                    int residMoradaId = GetResidMoradaId(resultStr);
                    // With resultStr "123" and address id 4, Result becomes "123.4", the same
                    // dotted form that the update branch above parses from ExternalID.
                    if (residMoradaId >= 0) {
                        // return resultStr + "." + resid_morada_id
                        resultStr = string.Join(".", new object[] { resultStr, residMoradaId});
                        opRes.IsSuccess = true;
                        opRes.Result = resultStr;
                    }
                } else {
                    opRes.IsSuccess = false;
                }
            }

            return opRes;
        }

        /// <summary>
        /// Only the first argument is used, as the NIF, and a null args array passes null to the
        /// adapter. Returns an empty list rather than null when nothing matches.
        /// </summary>
        public IEnumerable<IDataEntity> List( params string[] args) {
            List<IDataEntity> list = new List<IDataEntity>();
            LorririaGrlInsertAdapter grlInsertAdapter = new LorririaGrlInsertAdapter();
            IEnumerable<LorririaGrlEntity> ents = grlInsertAdapter.GetEntitiesListByNif(args?.FirstOrDefault());
            if (ents != null && ents.Any()) {
                LorririaEntityToDataEntityTranslator translator = new LorririaEntityToDataEntityTranslator();
                foreach (var ent in ents) {
                    list.Add((IDataEntity)translator.Translate(ent));
                }
            }

            return list;
        }

        /// <summary>
        /// Unlike Insert, this runs no existence check and copies no ids from ExternalID, so the
        /// translated entity must already carry the keys the adapter update needs. Success handling
        /// and the "number.addressId" result follow the same rules as Insert.
        /// </summary>
        public IOperationResult Update(IDataEntity item) {
            LorririaGrlEntity lorririaEnt = null;
            OperationResult opRes = new OperationResult();
            string resultStr = string.Empty;

            DataEntityToLorririaEntityTranslator dataEntToLorririaEntTrans = new DataEntityToLorririaEntityTranslator();
            lorririaEnt = (LorririaGrlEntity)dataEntToLorririaEntTrans.Translate(item);
            if (lorririaEnt != null) {
                LorririaGrlInsertAdapter grlInsertAdapter = new LorririaGrlInsertAdapter();
                resultStr = grlInsertAdapter.GrlUpdatetEntity(lorririaEnt);
                if (!string.IsNullOrWhiteSpace(resultStr)) {
                    int residMoradaId = GetResidMoradaId(resultStr);
                    if (residMoradaId >= 0) {
                        // return resultStr + "." + resid_morada_id
                        resultStr = string.Join(".", new object[] { resultStr, residMoradaId });
                        opRes.IsSuccess = true;
                        opRes.Result = resultStr;
                    }
                } else {
                    opRes.IsSuccess = false;
                }
            }

            return opRes;
        }

        public IOperationResult Delete(IDataEntity item) {
            throw new NotSupportedException();
        }

        public IDataEntity Find(params string[] args) {
            throw new NotSupportedException();
        }

        public IDataEntity Find(IDataEntity item) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns -1 when the ERP returns no entity, and callers treat that as failure. It uses
        /// the session id held statically by LorririaAuthenticationAdapter, so authentication must
        /// already have run.
        /// </summary>
        public int GetResidMoradaId(string numFenti) {
            int resid_morada_id = -1;
            LorririaGrlEntity lorririaEnt = null;
            string SessionID = LorririaAuthenticationAdapter.SessionID;

            LorririaGrlConsultAdapter adapter = new LorririaGrlConsultAdapter();
            // Only the entity number and session id are supplied; the two middle arguments are
            // passed as null.
            lorririaEnt = adapter.GrlEntArea(numFenti, null, null, SessionID);

            if (lorririaEnt != null) {
                resid_morada_id = lorririaEnt.GrlNumMora;
            }

            return resid_morada_id;
        }

        /// <summary>
        /// Async lookup is not offered; callers must use the synchronous Get instead.
        /// </summary>
        public Task<IDataEntity> GetAsync(string id) {
            throw new NotSupportedException();
        }
    }
}
