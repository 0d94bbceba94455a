/*
 * Groups the integrators for each kind of data behind IDataIntegrator. The constructor creates
 * only the entity integrator and sets the document and content integrators to null. Credentials
 * and DataConsentsIntegrator are left unset, so callers must assign them or check them for null
 * before use.
 */
using System.Collections.Generic;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;

namespace Shared.Integration.WsPrimavera
{
    public class WsPriDataIntegrator : IDataIntegrator
    {
        #region Public Properties

        public IServiceCredentials Credentials { get; set; }

        public IIntegrator<IEnumerable<IDataConsent>> DataConsentsIntegrator { get; set; }

        public IIntegrator<IDataDocument> DataDocumentIntegrator { get; set; }

        public IIntegrator<IDataContent> DataContentIntegrator { get; set; }

        public IIntegrator<IDataEntity> DataEntityIntegrator { get; set; }

        #endregion Public Properties

        #region Constructors

        public WsPriDataIntegrator()
        {
            DataEntityIntegrator = new WsPriEntityIntegrator();
            DataDocumentIntegrator = null;
            DataContentIntegrator = null;
        }

        #endregion Constructors
    }
}
