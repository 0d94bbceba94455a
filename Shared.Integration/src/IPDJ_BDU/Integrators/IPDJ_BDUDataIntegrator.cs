/*
 * Bundles this source's integrators behind IDataIntegrator. Only DataEntityIntegrator is set here;
 * Credentials and the consent, document and content integrators stay null until a caller assigns
 * them.
 */
using System.Collections.Generic;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;

namespace Shared.Integration.IPDJ_BDU.Integrators
{
    public class IPDJ_BDUDataIntegrator
        : IDataIntegrator
    {
        public IServiceCredentials Credentials { get; set; }
        public IIntegrator<IEnumerable<IDataConsent>> DataConsentsIntegrator { get; set; }
        public IIntegrator<IDataDocument> DataDocumentIntegrator { get; set; }
        public IIntegrator<IDataContent> DataContentIntegrator { get; set; }
        public IIntegrator<IDataEntity> DataEntityIntegrator { get; set; }


        public IPDJ_BDUDataIntegrator()
        {           
            // Replacing this property swaps the source used for entity lookups.
            DataEntityIntegrator = new IPDJ_BDUEntityIntegrator();
        }
    }
}
