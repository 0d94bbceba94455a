/*
 * Groups the XIS Connect entity, document and content integrators behind IDataIntegrator; the
 * constructor fills those three slots with new instances, and every slot has a public setter so a
 * caller can replace one after construction.
 */
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.XISConnect.Data;
using Shared.Integration.XISConnect.Integrators;
using System.Collections.Generic;

namespace Shared.Integration.XISConnect.Integrators
{
    public class XISConnectDataIntegrator : IDataIntegrator
    {
        public IServiceCredentials Credentials { get; set; }
        /// <summary>
        /// Unlike the other slots, this one yields a sequence of consents rather than a single
        /// item.
        /// </summary>
        public IIntegrator<IEnumerable<IDataConsent>> DataConsentsIntegrator { get; set; }
        public IIntegrator<IDataDocument> DataDocumentIntegrator { get; set; }
        public IIntegrator<IDataContent> DataContentIntegrator { get; set; }
        public IIntegrator<IDataEntity> DataEntityIntegrator { get; set; }

        /// <summary>
        /// Credentials and DataConsentsIntegrator are not set here and stay null until assigned.
        /// </summary>
        public XISConnectDataIntegrator()
        {
            DataEntityIntegrator = new XISConnectEntityIntegrator();
            DataDocumentIntegrator = new XISConnectDocumentIntegrator();
            DataContentIntegrator = new XISConnectContentIntegrator();
        }
    }
}
