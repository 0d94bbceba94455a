/*
 * Reads and creates prospect forms through a ManageProspect manager that is opened for each call
 * and disposed when the call returns.
 */
using ESPORT.BLLv3.ManageProspect;
using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;

namespace ESPORT.wscore
{
    public class ProspectCore
    {
        /// <summary>
        /// The id is already a nullable Guid, so no string parsing happens before the lookup.
        /// </summary>
        public ProspectForm GetForm(Guid? prpId, string formKey)
        {
            ProspectForm res = null;
            using (ManageProspect manager = new ManageProspect())
            {
                res = manager.GetProspectForm(prpId, formKey);
            }
            return res;
        }
        /// <summary>
        /// The returned form comes from CreateNewProspect, which receives operId and the logger as
        /// well.
        /// </summary>
        public ProspectForm CREATE(ProspectForm request, Guid operId, ILogger logger)
        {
            ProspectForm res = null;
            using (ManageProspect manager = new ManageProspect())
            {
                res = manager.CreateNewProspect(request, operId, logger);
            }
            return res;
        }
    }
}
