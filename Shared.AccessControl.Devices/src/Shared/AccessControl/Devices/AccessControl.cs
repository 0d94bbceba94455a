/*
 * Process-wide static slots for device messages, log lines, readings and the citizen card service;
 * none is initialized here, so callers assign each before use.
 */
using Shared.AccessControl.Interfaces;
using System;
using System.Collections.Concurrent;

namespace Shared.AccessControl.Devices
{
    public static class AccessControl
    {
        public static ConcurrentBag<Tuple<bool, Device, string>> LstDeviceMessages { get; set; }

        public static ConcurrentBag<string> LstLogMessages { get; set; }

        public static ConcurrentBag<Reading> LstReadings { get; set; }

        public static IPTEIDService CitizenCardReaders { get; set; }

    }
}
