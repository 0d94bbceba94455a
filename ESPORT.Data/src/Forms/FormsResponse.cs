using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Forms
{
    /// <summary>
    /// Represents a response to the Forms
    /// </summary>
    public class FormsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The form details.
        /// </summary>
        public IEnumerable<FormDetails> Details { get; set; }
        #endregion
    }

    /// <summary>
    /// Response carrying a single form model.
    /// </summary>
    public class FormsModelResponse : BaseResponse
    {
        public FormModel Model { get; set; }
    }

    /// <summary>
    /// Response carrying the containers returned by a dynamic form query.
    /// </summary>
    public class FormsQueryResponse : BaseResponse
    {
        public IEnumerable<FormularioBDContainer> QueryContainer { get; set; }
    }
}
