/*
 * Drives door relays on an Innux device through a ServerInnux supplied at construction, addressing
 * the device by ReaderIP. OpenDoor picks a relay number from the device record and the direction,
 * checks it against the Port range, and asks the server to open it; CloseReader stops that server.
 * Opening the reader, sending messages and fingerprint enrollment are not supported and return
 * false.
 */
using Shared.AccessControl.Devices.DeviceModels.Innux;
using Shared.AccessControl.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.AccessControl.Devices.DeviceModels
{
    public class InnuxReader : IAccessControlDevice, IDisposable
    {
        private string deviceIP;
        private int deviceID = 0;
        private bool parametersOK = false;
        private bool open = false;
        private ServerInnux innuxIPServer = null;
        private Port port = Port.S1;

        public string ReaderIP
        {
            get
            {
                return deviceIP;
            }
            set
            {
                deviceIP = value;
            }
        }

        public Port ReaderPort
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
            }
        }

        public int ReaderID
        {
            get
            {
                return deviceID;
            }
            set
            {
                deviceID = value;
            }
        }

        public bool Open
        {
            get
            {
                // Reports open only while both flags hold. The constructor sets parametersOK to
                // true, so this follows the open flag until ParametersOK is cleared.
                return open && parametersOK;
            }
            set
            {
                open = value;
            }
        }

        public bool ParametersOK
        {
            get
            {
                return parametersOK;
            }
            set
            {
                parametersOK = value;
            }
        }

        public InnuxReader(ServerInnux innuxServer)
        {
            innuxIPServer = innuxServer;
            parametersOK = true;
        }

        public bool OpenReader(IDevice device, Dictionary<int, string> lstConfigurations)
        {
            return false;
        }

        public bool OpenDoor(IDevice device, char _Oppening_Type, string way)
        {
            bool retVal = false;

            // Exit ("S") picks rele2 when it is set; any other direction picks rele.
            short whatRelay = (way?.ToUpper().Equals("S")).GetValueOrDefault() && (short)device.rele2 >= 0 ? (short)device.rele2 : (short)device.rele;

            // Only relay numbers 0 and 1 (Port.S1, Port.S2) reach the server. For example, way "s"
            // with rele2 = 1 gives relay 1 and opens, while a relay value of 2 returns false
            // without a call.
            if (whatRelay >= (int)Port.S1 && whatRelay <= (int)Port.S2)
            {
                try
                {
                    innuxIPServer.OpenDoor(ReaderIP, whatRelay);
                    // Success means only that the server call returned without throwing. If it
                    // throws, the exception is logged with the IP and relay, and false is
                    // returned.
                    retVal = true;
                }
                catch
                {
                    innuxIPServer.EventLogWriter($"Innux Reader: {ReaderIP} Falha na abertura de porta :{whatRelay}", false);
                }
            }
            return retVal;
        }

        public void CloseReader()
        {
            // Dispose does nothing, so this is the call that stops the server.
            if (innuxIPServer != null)
                innuxIPServer.StopServer();
        }

        public bool SendMessage(IDevice device, string message, bool? backLight, short? line)
        {
            return false;
        }

        public bool EnrollFingerPrint(IDevice device, object card)
        {
            return false;
        }

        public void Dispose()
        {
        }

        public enum Port
        {
            S1 = 0,
            S2 = 1
        }
    }
}
