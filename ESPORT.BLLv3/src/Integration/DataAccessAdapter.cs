/*
 * Converts between a country's description and its ISO 3166-1 alpha-2 code in spopaises. Each
 * lookup opens its own context from EFLoader and disposes it before reading the result. Either
 * method returns an empty string when no row matches.
 */
using ESPORT.DataModel;
using Shared.Integration.Interfaces;
using System;
using System.Linq;

namespace ESPORT.BLLv3.Integration
{
    public class DataAccessAdapter : IDataAccessAdapter, IDisposable
    {
        public string GetPaisByISO2(string codPaisIso2)
        {
            string pa = string.Empty;
            spopaises country = null;

            using (ESDataModel ctx = EFLoader.LoadInstance())
            {
                // If several rows share the code, only the first returned row is used.
                country = ctx.spopaises.FirstOrDefault(e => e.pai_ISO31661_alpha_2 == codPaisIso2);
            }

            if (country != null)
            {
                pa = country.pai_descricao;
            }

            return pa;
        }

        public string GetPaisByName(string namePais)
        {
            string pa = string.Empty;
            spopaises country = null;

            using (ESDataModel ctx = EFLoader.LoadInstance())
            {
                country = ctx.spopaises.FirstOrDefault(e => e.pai_descricao == namePais);
            }

            if (country != null)
            {
                pa = country.pai_ISO31661_alpha_2;
            }

            return pa;
        }

        /// <summary>
        /// Empty because no context outlives a single call.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
