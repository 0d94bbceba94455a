using ESPORT.Contracts;
using System;

namespace ESPORT.Data.Forms
{
    /// <summary>
    /// Represents a request to the Forms asset function.
    /// </summary>
    public class FormsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public Guid? Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public FormsInputParameters Parameters { get; set; }

        /// <summary>
        /// Form model sent with the request, separate from the query parameters.
        /// </summary>
        public FormModel Form { get; set; }
        #endregion
    }

    /// <summary>
    /// Request for a dynamic form query; its id is a string, while FormsRequest uses a nullable
    /// Guid.
    /// </summary>
    public class FormsQueryRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public DynamicFormParameters Parameters { get; set; }
        #endregion
    }
}
