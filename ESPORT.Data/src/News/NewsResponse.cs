using System;
using System.Collections.Generic;
using ESPORT.Contracts;

namespace ESPORT.Data.News
{
    /// <summary>
    /// Represents a response to the News Methods
    /// </summary>
    public class NewsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The Timestamp
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// The NewsAvailable.
        /// </summary>
        public bool NewsAvailable { get; set; }

        /// <summary>
        /// The news list.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.News> News { get; set; }
        #endregion
    }
}
