/*
 * Adds a single Form string to the shared input parameters, so section names and dotted numeric
 * codes both travel as text.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class SASectionsInputParameters : GeneralInputParameters
    {
        /// <summary>
        /// Faturação, Contrato, Home, 4200, 4200.5, 4200.5.1,...
        /// </summary>
        [DataMember]
        public string Form { get; set; }
    }
}
