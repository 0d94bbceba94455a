/*
 * Response holding the access control messages as a sequence, plus whatever BaseResponse adds.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.AccessControlMessages
{
    /// <summary>
    /// Messages stays null until a caller assigns it.
    /// </summary>
    public class AccessControlMessagesResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The access control messages.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.AccessControlMessages> Messages { get; set; }
        #endregion
    }
}
