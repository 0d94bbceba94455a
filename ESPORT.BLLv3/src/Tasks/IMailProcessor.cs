using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace ESPORT.BLLv3.Tasks
{
    /// <summary>
    /// A scheduled mail job: it is initialised with its recipients, reads its rows through SQL and
    /// sends its messages, answering how many were sent.
    /// </summary>
    public interface IMailProcessor
    {
        bool Initialize<T>(IEnumerable<T> collection, int modelId, string filterPhrase, out int count) where T : class;

        DataTable GetDataSet(string SQL, string ConnectionString);

        Task<int> SendAsync();
    }
}
