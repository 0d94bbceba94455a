using ESPORT.Contracts;

namespace ESPORT.Data.Newsletter
{
    /// <summary>
    /// Represents a response to the Newsletter.
    /// </summary>
    public class NewsletterResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The list of queries.
        /// </summary>
        public Result NewsLetter { get; set; }
        #endregion
    }
}
