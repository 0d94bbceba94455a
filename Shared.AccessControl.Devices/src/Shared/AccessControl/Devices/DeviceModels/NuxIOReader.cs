/*
 * Opens door relays on a NuxIO device through a ServerNuxIO supplied at construction, passing the
 * device's IP and relay time with each request. OpenDoor derives the relay number from the device
 * record and direction, accepts only relays 1 and 2, and returns whatever the server reports;
 * CloseReader stops the server. ReaderIP and ReaderRelayTime must be set before OpenDoor is
 * called, since both are sent as they stand.
 */
using Shared.AccessControl.Devices.DeviceModels.Nux;
using Shared.AccessControl.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.AccessControl.Devices.DeviceModels
{
    public class NuxIOReader : IAccessControlDevice, IDisposable
    {
        private ServerNuxIO nuxIOServer = null;
        private string deviceIP;
        private int deviceID = 0;
        private bool open = false;
        private int deviceRelayTime;
        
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

        public int ReaderRelayTime
        {
            get
            {
                return deviceRelayTime;
            }
            set
            {
                deviceRelayTime = value;
            }
        }

        public bool Open { get { return open; } set { open = value; } }

        public NuxIOReader(ServerNuxIO server)
        {
            nuxIOServer = server;
        }

        public bool OpenReader(IDevice device, Dictionary<int, string> lstConfigurations)
        {
            // Always reports success without reading the device or the configuration.
            return true;
        }

        public bool OpenDoor(IDevice device, char _Oppening_Type, string way)
        {
            bool retVal = false;

            // Direction "S" picks rele2 when it is set; otherwise rele is used.
            short whatRelay = (way?.ToUpper().Equals("S")).GetValueOrDefault() && (short)device.rele2 >= 0 ? (short)device.rele2 : (short)device.rele;

            // For example, way "S" with rele2 = 0 gives relay 0, which fails this check, so false
            // is returned and the server is never called.
            if (whatRelay >= 1 && whatRelay <= 2)
            {
                try
                {
                    retVal = nuxIOServer.OpenDoor(ReaderIP, whatRelay,ReaderRelayTime);
                }
                catch
                {
                    // An exception from the server is logged with the IP and relay, and false is
                    // returned.
                    nuxIOServer.EventLogWriter($"NuxIO Reader: {ReaderIP} Falha na abertura de porta :{whatRelay}", false);
                }
            }

            return retVal;
        }

        public void CloseReader()
        {
            if (nuxIOServer != null)
                nuxIOServer.StopServer();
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
    }

   
}
