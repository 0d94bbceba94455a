/*
 * Exposes Lorriria as an IDataIntegrator that supports only entity access: the constructor
 * installs a LorririaEntityIntegrator, while the credentials, consents, content and document
 * accessors throw NotSupportedException on both get and set. CheckEntity offers a direct NIF
 * lookup outside the interface.
 */
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;

namespace Shared.Integration.Lorriria.Integrators {
    public class LorririaDataIntegrator : IDataIntegrator {

        public LorririaDataIntegrator() {
            DataEntityIntegrator = new LorririaEntityIntegrator();
        }

        /// <summary>
        /// Returns the entity's GrlNumFEnti, or 0 when the adapter finds no entity for the NIF, so
        /// 0 also serves as the not-found signal.
        /// </summary>
        public int CheckEntity(string nif) {
            int numFEnti = 0;

            LorririaGrlInsertAdapter grlInsertAdapter = new LorririaGrlInsertAdapter();
            var ent = grlInsertAdapter.GetEntityByNif(nif);
            if (ent != null) {
                numFEnti = ent.GrlNumFEnti;
            }

            return numFEnti;
        }

        #region IDataIntegrator
        public IServiceCredentials Credentials {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public IIntegrator<IEnumerable<IDataConsent>> DataConsentsIntegrator {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public IIntegrator<IDataContent> DataContentIntegrator {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public IIntegrator<IDataDocument> DataDocumentIntegrator {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// This is the only interface member backed by real storage, and it is settable, so the
        /// constructor's default can be replaced.
        /// </summary>
        public IIntegrator<IDataEntity> DataEntityIntegrator { get; set; }
        #endregion IDataIntegrator
    }
}
