/*
 * Data contracts for query results: FormsQueries pairs a string QueryId with a list of
 * FormularioBDContainer rows, each holding Texto, Valor and Grupo strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FormsQueries
    {
        [DataMember]
        public string QueryId { get; set; }

        [DataMember]
        public List<FormularioBDContainer> Results { get; set; }
    }

    [DataContract]
    public class FormularioBDContainer
    {
        [DataMember]
        public string Texto { get; set; }
        [DataMember]
        public string Valor { get; set; }
        [DataMember]
        public string Grupo { get; set; }
    }
}
