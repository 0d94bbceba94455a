/*
 * Wraps the Countries business object. Each method opens a new instance, makes one call and
 * returns its result after disposing the instance. Read passes id and request straight through,
 * while CachedCountries takes no input.
 */
using ESPORT.Contracts;
using ESPORT.BLLv3.Countries;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class CountriesCore
    {
        public IEnumerable<Country> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<Country> resp = null;

            using (Countries bll = new Countries())
            {
                resp = bll.GetCountries(id, request);
            }

            return resp;
        }

        public List<FormularioBDContainer> CachedCountries()
        {
            List<FormularioBDContainer> resp = null;

            using (Countries bll = new Countries())
            {
                resp = bll.GetCachedCountries();
            }

            return resp;
        }
    }
}
