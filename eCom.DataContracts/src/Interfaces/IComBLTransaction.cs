using System.Collections.Generic;

namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: A blacklist transaction: its id and the blacklist ids it covers
    /// </summary>
    public interface IComBLTransaction
    {
        string TransactionID { get; set; }
        List<string> BlackListID { get; set; }
    }
}
