/*
 * Implements the access-control device contract for a keyboard that only reads the device
 * parameter string to set acronym mode; its door, message and enrollment calls return false.
 */
using Shared.AccessControl.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.AccessControl.Devices.DeviceModels
{
    public class KeyboardReader : IAccessControlDevice, IDisposable
    {
        public bool AcronymModeEnabled { get; set; } = false;

        public bool OpenReader(IDevice device, Dictionary<int, string> lstConfiguration)
        {
            // Aqui, checamos o parâmetro do teclado
            var p = device.parameters;
            // Case is ignored, so "acrmode" turns the mode on. A null, empty or any other value,
            // including one with extra spaces, turns it off.
            AcronymModeEnabled = !string.IsNullOrEmpty(p) && p.Equals("ACRMODE", StringComparison.OrdinalIgnoreCase);
            return true;
        }

        public bool OpenDoor(IDevice device, char _Oppening_Type, string way)
        {
            return false;
        }

        public void CloseReader() { }

        public bool SendMessage(IDevice device, string message, bool? backLight, short? line)
        {
            return false;
        }

        public bool EnrollFingerPrint(IDevice device, object card)
        {
            return false;
        }

        public void Dispose() { }
    }
}
