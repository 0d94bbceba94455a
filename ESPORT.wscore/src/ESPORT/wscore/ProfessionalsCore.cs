/*
 * Reads professionals through a Professionals manager that is disposed after one GetProfessionals
 * call.
 */
using System;
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.BLLv3.Professionals;

namespace ESPORT.wscore
{
    public class ProfessionalsCore
    {
        public IEnumerable<Professor> Read(string id, GeneralInputParameters request)
        {
            Guid? professionalId = null;
            // An id that is not a Guid leaves professionalId null instead of being rejected, and
            // the manager receives that null.
            if (Guid.TryParse(id, out Guid convid))
                professionalId = convid;

            IEnumerable<Professor> professionals = null;

            using (Professionals manager = new Professionals())
            {
                professionals = manager.GetProfessionals(professionalId, request);
            }

            return professionals;
        }
    }
}
