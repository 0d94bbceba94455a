/*
 * Returns the outcome of an access-control lookup: name, card number, photo and message, plus an
 * Error flag and ErrorMessage that report failure in the same object.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AccessControlProblemSolutionResponse
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string Photo { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public Boolean Error { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
