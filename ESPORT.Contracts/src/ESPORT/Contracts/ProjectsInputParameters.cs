/*
 * Request contract for project queries over the shared GeneralInputParameters members.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ProjectsInputParameters : GeneralInputParameters
    {
        /// <summary>
        /// GetTree, Json, ReservationOnly, ServiceOnly and IgnoreImages are plain bools that arrive
        /// as false when omitted, whereas Status is nullable and stays null.
        /// </summary>
        [DataMember]
        public bool GetTree { get; set; }

        [DataMember]
        public bool Json { get; set; }

        [DataMember]
        public Guid? CprId { get; set; }

        [DataMember]
        public bool? Status { get; set; }

        [DataMember]
        public string CenId { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string TypeProject { get; set; }

        [DataMember]
        public bool ReservationOnly { get; set; }

        [DataMember]
        public bool ServiceOnly { get; set; }

        [DataMember]
        public bool IgnoreImages { get; set; }
    }
}
