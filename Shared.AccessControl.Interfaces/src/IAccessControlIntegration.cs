/*
 * Reads, sets or deletes access data in an external system, each call returning IAccessMovement
 * results; the date range and the delete action are optional.
 */
using System;
using System.Collections.Generic;

namespace Shared.AccessControl.Interfaces
{
    public interface IAccessControlIntegration : IDisposable
    {
        List<IAccessMovement> GetAccessControlData(string identifier, DateTime? date, DateTime? endDate);
        List<IAccessMovement> SetAccessControlData(List<IAccessMasterData> data, string action);
        List<IAccessMovement> DeleteAccessControlData(List<IAccessMasterData> data, string action = null);
    }
}
