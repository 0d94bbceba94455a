/*
 * Outcome of a blacklist operation, pairing a transaction identifier, message and success flag
 * with the BlackListUnit entries involved.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Information about blacklist operation result
    /// </summary>
    [DataContract]
    public class BlackListOperationResult
    {
        [DataMember] public string TransactionID { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public bool Success { get; set; }
        /// <summary>
        /// Holds the Exception object itself, so it is serialized along with the other members.
        /// </summary>
        [DataMember] public Exception Error { get; set; }
        [DataMember] public List<BlackListUnit> Result { get; set; }
    }
}
