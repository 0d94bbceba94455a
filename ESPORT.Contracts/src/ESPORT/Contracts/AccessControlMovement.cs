/*
 * Defines two data contracts with no logic. AccessControlMovements is one row keyed by date, way
 * and result, carrying two record counts. AccessControlMovement is one movement: card and person
 * identifiers, the server and device involved, passback and validation flags, balances, display
 * text and status. Property initializers only apply to objects built in code, because
 * DataContractSerializer does not run them when deserializing.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]

    public class AccessControlMovements
    {
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public string Way { get; set; }
        [DataMember]
        public string Result { get; set; }
        /// <summary>
        /// Both counts are non-nullable and start at 0, so a row with no data still serializes 0
        /// for each.
        /// </summary>
        [DataMember]
        public int NumberOfRecords { get; set; } = 0;
        [DataMember]
        public int NumberOfRecords2 { get; set; } = 0;
    }

    [DataContract]
    public class AccessControlMovement
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public Nullable<int> CardNumberId { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string MembershipNumber { get; set; }
        /// <summary>
        /// The Guid? ids start as null, and null serializes as nil, so any of them may be left
        /// unset and the movement can still be sent.
        /// </summary>
        [DataMember]
        public Nullable<Guid> Id { get; set; } =null;
        [DataMember]
        public Nullable<Guid> IndividualId { get; set; } = null;
        [DataMember]
        public Nullable<Guid> InscriptionId { get; set; } = null;
        [DataMember]
        public Nullable<Guid> SchedulleMasterId { get; set; } = null;
        [DataMember]
        public Nullable<Guid> SchedulleDetailId { get; set; } = null;
        [DataMember]
        public Nullable<Guid> MovementId { get; set; } = null;
        [DataMember]
        public string CenterId { get; set; } = null;
        [DataMember]
        public Nullable<int> ServerId { get; set; } = null;
        [DataMember]
        public string ServerName { get; set; } = null;
        /// <summary>
        /// DeviceId and DisplayDeviceId are separate int? values, so the display device can differ
        /// from the device or be null on its own.
        /// </summary>
        [DataMember]
        public Nullable<int> DeviceId { get; set; } = null;
        [DataMember]
        public Nullable<int> DisplayDeviceId { get; set; } = null;
        [DataMember]
        public Nullable<short> PassBackNumber { get; set; } = null;
        [DataMember]
        public string MovementWay { get; set; } = null;
        [DataMember]
        public Nullable<bool> PassbackValidation { get; set; } = null;
        [DataMember]
        public Nullable<bool>  HumanResourcesValidation { get; set; } = null;
        [DataMember]
        public string Name { get; set; } = null;
        [DataMember]
        public string ScheduleDescription { get; set; } = null;
        /// <summary>
        /// The balance and consumption pairs have no initializer but are nullable, so they also
        /// start null; a null balance is distinct from a zero one.
        /// </summary>
        [DataMember]
        public Nullable<decimal> FreeUseBalance { get; set; }
        [DataMember]
        public Nullable< decimal> FreeUseConsumption { get; set; }
        [DataMember]
        public Nullable<int> PointsBalance { get; set; }
        [DataMember]
        public Nullable<int> PointsConsumption { get; set; }

        [DataMember]
        public string Status { get; set; } = null;
        /// <summary>
        /// Date and ReferenceDate are strings rather than DateTime, so their format is whatever the
        /// producer writes.
        /// </summary>
        [DataMember]
        public string Date { get; set; } = null;
        [DataMember]
        public string Message { get; set; } = null;
        [DataMember]
        public string MemberState { get; set; } = null;
        [DataMember]
        public string Photo { get; set; } = null;
        [DataMember]
        public string ReferenceDate { get; set; } = null;
        [DataMember]
        public Nullable<bool> OfflineMovementStatus { get; set; } = null;
        [DataMember]
        public Nullable<bool> Companion { get; set; } = null;
        /// <summary>
        /// TaxTowels and TaxNumberOcurrencesAllowedByDay are non-nullable shorts starting at 0, and
        /// RecurringPaymentInCourse starts false, so these three always serialize a value.
        /// </summary>
        [DataMember]
        public short TaxTowels { get; set; } = 0;
        [DataMember]
        public short TaxNumberOcurrencesAllowedByDay { get; set; } = 0;
        [DataMember]
        public string InternalMessage { get; set; } = null;
        [DataMember]
        public bool RecurringPaymentInCourse { get; set; } = false;
        [DataMember]
        public string Partner { get; set; } = null;
    }
}
