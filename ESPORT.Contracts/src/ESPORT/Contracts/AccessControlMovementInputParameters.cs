/*
 * Request contract for access-control movement calls, built on GeneralInputParameters so the
 * shared action, paging, device, user and language members travel with it. Most filters are
 * nullable, so an omitted member stays null and can be told apart from an explicit false or zero.
 */
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AccessControlMovementInputParameters : GeneralInputParameters
    {
        [DataMember]
        public int? AccessControlServerId { get; set; }

        [DataMember]
        public int? AccessControlDeviceId { get; set; }

        [DataMember]
        public int? AccessControlMessageDeviceId { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Identifier { get; set; }

        /// <summary>
        /// MovementDate is carried as text, unlike FromDate and ToDate, so no date format is
        /// checked when the message is read.
        /// </summary>
        [DataMember]
        public string MovementDate { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string CenterId { get; set; }

        [DataMember]
        public bool? PassbackValidation { get; set; }

        [DataMember]
        public short? PassbackNumber { get; set; }

        [DataMember]
        public bool? HumanResourcesValidation { get; set; }

        [DataMember]
        public string MovementWay { get; set; }

        [DataMember]
        public bool? ManualMovement { get; set; }

        [DataMember]
        public bool? Visitors { get; set; }

        [DataMember]
        public Guid? ProjectId { get; set; }

        [DataMember]
        public bool? MovementState { get; set; }

        [DataMember]
        public string NewMovementStatus { get; set; }

        /// <summary>
        /// FromDate and ToDate are not nullable, so when omitted they deserialize as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }

        [DataMember]
        public DateTime ToDate { get; set; }

        [DataMember]
        public string Motivation { get; set; }

        [DataMember]
        public bool Present { get; set; }

        /// <summary>
        /// Messages and VisitorsList are null, not empty lists, when the message omits them.
        /// </summary>
        [DataMember]
        public List<AccessControlMessages> Messages { get; set; }

        [DataMember]
        public List<Guid> VisitorsList { get; set; }
    }
}
