/*
 * Supplies option lists for dynamic form questions, choosing the data source by the question type
 * in the request.
 */
using ESPORT.BLLv3.Countries;
using ESPORT.BLLv3.Postal;
using ESPORT.Contracts;
using ESPORT.Enums;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class DynamicFormCore
    {
        public IEnumerable<FormularioBDContainer> Read(string id, DynamicFormParameters request)
        {
            IEnumerable<FormularioBDContainer> list = null;

            // The question type is compared with enum values cast to short. PostalCodes loads
            // postal codes, Countries loads countries, and any other value leaves the list null,
            // so null is returned.
            if (request.DynamicFormQuestion == (short)FormulariosTiposQueries.PostalCodes)
            {
                using (Postal pc = new Postal())
                {
                    list = pc.GetCachedPostalCodes();
                }
            }
            else if (request.DynamicFormQuestion == (short)FormulariosTiposQueries.Countries)
            {
                using (Countries countries = new Countries())
                {
                    list = countries.GetCachedCountries();
                }
            }

            return list;
        }
    }
}
