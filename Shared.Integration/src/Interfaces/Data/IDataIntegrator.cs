/*
 * Groups one IIntegrator per data kind (entities, documents, contents and consents) with the
 * credentials they share. The consent integrator handles whole consent collections rather than
 * single items.
 */
using System.Collections.Generic;

namespace Shared.Integration.Interfaces.Data
{
    public interface IDataIntegrator
    {
        IIntegrator<IDataEntity> DataEntityIntegrator { get; set; }

        IIntegrator<IDataDocument> DataDocumentIntegrator { get; set; }

        IIntegrator<IDataContent> DataContentIntegrator { get; set; }
        IIntegrator<IEnumerable<IDataConsent>> DataConsentsIntegrator { get; set; }

        IServiceCredentials Credentials { get; set; }
    }
}
