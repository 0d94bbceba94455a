/*
 * State for a BioKSP controller and its nodes: the controller holds its id, IP address, node and
 * device lists, and handles to SDK objects; each node holds its ids, keyboard and card input,
 * enrollment flag and conversion switches.
 */
using NBioBSPCOMLib;
using prBIOKSPdll;
using System;
using System.Collections.Generic;

namespace Shared.AccessControl.Devices.DeviceModels
{
    public class BioKSPDevice
    {
        /// <summary>
        /// *Device id
        /// </summary>
        public int DeviceID { get; set; }
        /// <summary>
        /// *IP address
        /// </summary>
        public string IPAddress { get; set; }


        public List<BioKSPNode> BIONode { get; set; }

        public List<Device> LstDevices { get; set; }

        public BIOKSPdll BIODevice { get; set; }

        public NBioBSP BioAPI { get; set; }
        public IExtraction Extraction { get; set; }
        public IFPImage FPImage { get; set; }
        public IFPData FPData { get; set; }
        public INSearch NSearch { get; set; }
    }

    public class BioKSPNode
    {
        public int deviceID { get; set; }
        public byte uiAppId { get; set; }
        public byte uiNodeId { get; set; }
        public String reader { get; set; }

        public DateTime lastKeyboardReadig { get; set; }

        public string keyboardReading { get; set; }

        public string fingerPrint1 { get; set; }

        public Boolean? enroll { get; set; }

        /// <summary>
        /// Typed dynamic, so members of the card are bound only at run time.
        /// </summary>
        public dynamic card { get; set; }

        public bool acronymModeEnabled { get; set; }

        public Boolean hexToDecEnabled { get; set; }

        /// <summary>
        /// Non-nullable, so a node that has not read yet holds DateTime.MinValue rather than null,
        /// unlike Device.lastReading.
        /// </summary>
        public DateTime lastReading { get; set; }
        public string lastIdentifier { get; set; }
    }
}
