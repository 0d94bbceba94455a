/*
 * Only entity integration is available for Zendelin: the constructor installs a
 * ZendelinEntityIntegrator, while the credentials and the consent, content and document
 * integrators throw NotSupportedException on both get and set.
 */
using System;
using System.Collections.Generic;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;

namespace Shared.Integration.Zendelin.Integrators
{
    public class ZendelinDataIntegrator : IDataIntegrator
    {
        public ZendelinDataIntegrator()
        {
            DataEntityIntegrator = new ZendelinEntityIntegrator();
        }

        public IServiceCredentials Credentials
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public IIntegrator<IEnumerable<IDataConsent>> DataConsentsIntegrator
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public IIntegrator<IDataContent> DataContentIntegrator
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public IIntegrator<IDataDocument> DataDocumentIntegrator
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Settable, so a caller can replace the entity integrator the constructor creates.
        /// </summary>
        public IIntegrator<IDataEntity> DataEntityIntegrator { get; set; }
    }
}
