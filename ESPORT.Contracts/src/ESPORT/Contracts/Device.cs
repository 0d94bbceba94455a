/*
 * Data contract describing a device: an integer Id, a Name, an optional ScaId, a CenId string,
 * Top/Left string pairs for the CCReader, MPos, QRCodeReader, RFIDReader and Printer, a
 * ScreenResolution string and a list of allowed Center entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Device
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int? ScaId { get; set; }
        [DataMember]
        public string CenId { get; set; }
        /// <summary>
        /// Each Top/Left value is a string, not a number, so its unit and format are up to whoever
        /// reads it.
        /// </summary>
        [DataMember]
        public string CCReaderTop { get; set; }
        [DataMember]
        public string CCReaderLeft { get; set; }
        [DataMember]
        public string MPosTop { get; set; }
        [DataMember]
        public string MPosLeft { get; set; }
        [DataMember]
        public string QRCodeReaderTop { get; set; }
        [DataMember]
        public string QRCodeReaderLeft { get; set; }
        [DataMember]
        public string RFIDReaderTop { get; set; }
        [DataMember]
        public string RFIDReaderLeft { get; set; }
        [DataMember]
        public string PrinterTop { get; set; }
        [DataMember]
        public string PrinterLeft { get; set; }
        [DataMember]
        public string ScreenResolution { get; set; }
        /// <summary>
        /// No initializer, so this is null rather than empty until assigned or deserialized.
        /// </summary>
        [DataMember]
        public List<Center> AllowedCenters { get; set; }
    }
}
