/*
 * Mutable record behind IAccessMovement for one access event. It holds tag, schedule id, a status
 * string plus a boolean Status, optional AccessDate, way, external id, Error and ErrorMessage.
 */
using System;
using Shared.AccessControl.Interfaces;

namespace Shared.Integration.SkiData
{
    public class AccessMovement : IAccessMovement
    {
        public string Tag { get; set; }
        public string ScheduleID { get; set; }
        public string AccessStatus { get; set; }
        public DateTime? AccessDate { get; set; }
        public bool Status { get; set; }
        public string Way { get; set; }
        public string ExternalId { get; set; }
        public string Error { get; set; }
        public string ErrorMessage { get; set; }
    }
}
