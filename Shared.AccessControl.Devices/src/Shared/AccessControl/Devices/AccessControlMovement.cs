/*
 * Plain data classes for a person checked at an access point: the individual holds card
 * identifiers, flags and enrollments, and each enrollment holds its tax rules and weekly schedule
 * slots. No logic runs here, and no list is initialized, so each stays null until assigned.
 */
using Shared.AccessControl.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.AccessControl.Devices
{
    public class AccessControlMovementIndividual
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public String VAT { get; set; }
        public String Gender { get; set; }
        public String EMail { get; set; }
        /// <summary>
        /// Nullable, so a missing birth date is null rather than DateTime.MinValue.
        /// </summary>
        public Nullable<DateTime> BirthDate { get; set; }
        public Nullable<int> CardNumberId { get; set; }
        public string CardNumber { get; set; }
        public string MemberState { get; set; }
        public string CardKey { get; set; }
        public string CardBarCode { get; set; }
        public String CardCompanionCode { get; set; }
        public string CenterId { get; set; }
        public string Photo { get; set; }
        //bool parameters
        public bool BlockedUser { get; set; }
        public string InternalMessage { get; set; }
        public bool RecurringPaymentInCourse { get; set; }



        /// <summary>
        /// Null until assigned; check before iterating.
        /// </summary>
        public List<AccessControlMovementEnrollment> Enrollment { get; set; }
    }

    public class AccessControlMovementEnrollment
    {
        /// <summary>
        /// Nullable, unlike the individual's Id, so an enrollment can carry no identifier.
        /// </summary>
        public Guid? Id { get; set; }

        public System.DateTime LastDebtDate { get; set; }
        public string TaxType { get; set; }
        public string TaxName { get; set; }
        public short TaxTowels { get; set; }
        public short TaxNumberOcurrencesAllowedByDay { get; set; }
        public bool TaxAnyCenter { get; set; }
        public string EnrollmentCenter { get; set; }


        public List<AccessControlMovementSchedule> Schedule { get; set; }
    }

    public class AccessControlMovementSchedule
    {
        public Guid? MasterScheduleId { get; set; }

        public Guid? DetailScheduleId { get; set; }

        public short WeekDay { get; set; }
        /// <summary>
        /// From and To are plain strings, so parsing and comparing times happens outside these
        /// classes.
        /// </summary>
        public String From { get; set; }
        public String To { get; set; }
    }
}
