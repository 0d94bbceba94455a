using ESPORT.Contracts;

namespace ESPORT.Data.Countries
{
    /// <summary>
    /// Represents a request to the Countries asset function.
    /// </summary>
    public class CountriesRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>  
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public GeneralInputParameters Parameters { get; set; }
        #endregion
    }
}
