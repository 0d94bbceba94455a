/*
 * Carries a Query string and the ConnectionName it targets, both passed on as given.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class SQLInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Query { get; set; }

        [DataMember]
        public string ConnectionName { get; set; }
    }
}
