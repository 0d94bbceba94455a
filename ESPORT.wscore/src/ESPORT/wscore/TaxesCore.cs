/*
 * Reads taxes through a Taxes manager after parsing the id as a nullable Guid, which stays null
 * when the string is not a Guid. The manager is disposed after GetTaxes.
 */
using ESPORT.BLLv3;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class TaxesCore
    {
        public List<Tax> Read(string id, TaxInputParameters input)
        {
            Guid? projectId = null;
            if (Guid.TryParse(id, out Guid convid))
                projectId = convid;

            using (Taxes manager = new Taxes())
            {
                return manager.GetTaxes(projectId, input);
            }
        }
    }
}
