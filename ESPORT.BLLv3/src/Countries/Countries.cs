/*
 * Reads the active countries from the spopaises table as Country objects (alpha-2 code as Id,
 * description as Name, alpha-3 code) sorted by name, and keeps the full list in a static cache
 * shared by all callers.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ESPORT.BLLv3.Countries
{
    public class Countries : BaseManager
    {
        #region Region Properties
        /// <summary>
        /// Static cache filled by GetAllCountries.
        /// </summary>
        public static IEnumerable<Country> AllCountries { get; set; }

        #endregion

        #region Region Countries

        public IEnumerable<Country> GetCountries(string id, GeneralInputParameters input)
        {
            // A null id gives every active country; otherwise only active rows whose alpha-2 code
            // equals id.
            Expression<Func<spopaises, bool>> where = e => (id == null || e.pai_ISO31661_alpha_2 == id) && e.pai_status == true;
            return this.db.spopaises.AsNoTracking().Where(where)
                .Select(e => new Country()
                {
                    Id = e.pai_ISO31661_alpha_2,
                    Name = e.pai_descricao,
                    Alpha3 = e.pai_ISO31661_alpha_3
                }).OrderBy(p => p.Name)
                .ToList();
        }

        public static IEnumerable<Country> GetAllCountries()
        {
            // An empty cached list counts as unfilled, so an empty query result is re-read on
            // every call.
            if (AllCountries == null || !AllCountries.Any())
                using (Countries bll = new Countries())
                {
                    // Passing a null id loads every active country.
                    AllCountries = bll.GetCountries(null, null);
                }
            return AllCountries;
        }


        #endregion
    }
}
