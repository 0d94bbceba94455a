using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Countries
{
    /// <summary>
    /// Represents a response to the Countries
    /// </summary>
    public class CountriesResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The list of countries.
        /// </summary>
        public IEnumerable<Country> Countries { get; set; }
        #endregion
    }

    /// <summary>
    /// Represents a response to the Countries Form
    /// </summary>
    public class CountriesFormResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The list of countries.
        /// </summary>
        public IEnumerable<FormularioBDContainer> Countries { get; set; }
        #endregion
    }
}
