/*
 * Mutable description of one configured access-control device: network and serial settings, relay
 * and passback options, model details, and runtime state such as the last identifier read, whether
 * it is running and its last error. The live driver object sits in the dynamic device property.
 */
using NBioBSPCOMLib;
using prBIOKSPdll;
using Shared.AccessControl.Interfaces;
using Shared.AccessControl.Interfaces.CitizenCard;
using System;
using System.Data.SqlClient;

namespace Shared.AccessControl.Devices
{
    public class Device: IDevice
    {
        #region Device Properties

        public int id { get; set; }

        public string name { get; set; }

        public string port { get; set; }

        public string IPV4 { get; set; }

        public string IPV6 { get; set; }

        public string parameters { get; set; }

        public bool? status { get; set; }

        public int scaIdentity { get; set; }

        public string centerId { get; set; }

        public int displayModelId { get; set; }

        /// <summary>
        /// Nullable flags have three states; null means unset, and each caller decides how to treat
        /// it.
        /// </summary>
        public bool? accessControl { get; set; }

        public bool? assignCardId { get; set; }

        public bool? deliveries { get; set; }

        public int? display { get; set; }

        public int? externalRele { get; set; }

        public int? rele { get; set; }

        public int? rele2 { get; set; }

        public string releType { get; set; }

        public int? releTime { get; set; }

        public short? nPassback { get; set; }
        public string way { get; set; }

        public bool? validatePassback { get; set; }

        public bool? humanResourcesControl { get; set; }

        public bool? parkingDevice { get; set; }

        public bool? forgotCard { get; set; }

        public int? modelId { get; set; }

        public string modelDescription { get; set; }

        /// <summary>
        /// Serial-line settings are nullable, so they can stay unset.
        /// </summary>
        public int? baudrate { get; set; }

        public string parity  { get; set; }

        public int? databits { get; set; }

        public int? stopBits { get; set; }

        public string type { get; set; }

        public bool? visible { get; set; }

        public string readingRules { get; set; }

        public int? citizenCardRederNumber { get; set; }

        /// <summary>
        /// Typed dynamic, so calls on the driver object are bound at run time and a wrong member
        /// fails only then.
        /// </summary>
        public dynamic device { get; set; }


        // tempo de ultima leitura 
        public DateTime? lastReading { get; set; }

        // valor da ultima leitura
        public string lastIdentifier { get; set; }

        public bool? running { get; set; }

        public string errorMessage { get; set; }

        #endregion
    }
}
