using System;

namespace Shared.Integration.Interfaces
{
    /// <summary>
    /// Data Access
    /// </summary>
    public interface IDataAccessAdapter :IDisposable
    {
        /// <summary>
        /// Get Nationality by CountryCode iso2
        /// </summary>
        /// <param name="codPaisIso2"></param>
        /// <returns></returns>
        string GetPaisByISO2(string codPaisIso2);
        /// <summary>
        /// Get Nationality by Country name
        /// </summary>
        /// <param name="namePais"></param>
        /// <returns></returns>
        string GetPaisByName(string namePais);
       
    }
}
