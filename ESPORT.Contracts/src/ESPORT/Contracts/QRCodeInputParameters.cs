/*
 * QR code request with a Value and a QRStaticCodes CodeId, plus rendering options. The nullable
 * options stay null when omitted, and the colors are plain strings.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class QRCodeInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public QRStaticCodes CodeId { get; set; }

        [DataMember]
        public int? PixelPerModule { get; set; }

        [DataMember]
        public string DarkColor { get; set; }

        [DataMember]
        public string LightColor { get; set; }

        [DataMember]
        public short? CorrectionLevel { get; set; }
    }
}
