using ESPORT.Contracts;

namespace ESPORT.Data.Centers
{
    /// <summary>
    /// Represents a request to the Centers asset function.
    /// </summary>
    public class CentersRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public CenterInputParameters Parameters { get; set; }

        /// <summary>
        /// The center project request parameters.
        /// </summary>
        public CenterProjectInputParameters CenProjParameters { get; set; }
        #endregion
    }
}
