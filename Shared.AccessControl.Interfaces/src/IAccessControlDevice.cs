/*
 * Contract for reader hardware driven through IDevice records; four of the five calls return a
 * bool, and implementers must also be disposable.
 */
using System;
using System.Collections.Generic;

namespace Shared.AccessControl.Interfaces
{
    public interface IAccessControlDevice : IDisposable
    {
        bool OpenReader(IDevice device, Dictionary<int, string> configuration);

        bool OpenDoor(IDevice device, char oppeningType, string way);

        void CloseReader();

        bool SendMessage(IDevice device, string message, bool? backLight, short? line);

        bool EnrollFingerPrint(IDevice device, object card);
    }
}
