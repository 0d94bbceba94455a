using System.Collections.Generic;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Information about blacklist.
    /// </summary>
    public class BlackListTransaction : IComBLTransaction
    {
        /// <summary>
        /// This should be a GUID
        /// </summary>
        public string TransactionID { get; set; }

        /// <summary>
        /// ID of the email to be blacklisted
        /// </summary>
        public List<string> BlackListID { get; set; }
    }
}
