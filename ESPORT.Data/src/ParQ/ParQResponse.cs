using ESPORT.Contracts;

namespace ESPORT.Data.ParQ
{
    /// <summary>
    /// Represents a response to the ParQ.
    /// </summary>
    public class ParQResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The list of queries.
        /// </summary>
        public Result ParQ { get; set; }
        #endregion
    }
}
