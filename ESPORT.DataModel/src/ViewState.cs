/*
 * Keeps one byte-array value under a Guid, with a last-accessed time and an int Timeout.
 */
using System;

namespace ESPORT.DataModel
{
    public class ViewState
    {
        public System.Guid ViewStateId { get; set; }
        public byte[] Value { get; set; }
        public System.DateTime LastAccessed { get; set; }
        public int Timeout { get; set; }
    }
}
