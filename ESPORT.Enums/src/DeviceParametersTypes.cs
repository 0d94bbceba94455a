using System.ComponentModel;

namespace ESPORT.Enums
{
	/// <summary>
	/// Descriptions are the prefixes written in front of each parameter value.
	/// </summary>
	public enum DeviceParametersTypes
	{
		[Description("QR=")] QRCODE,
		[Description("RFID=")] RFID,
		[Description("PR=")] PRINT,
		[Description("MPOS=")] MPOS,
		[Description("CC=")] CC,
		[Description("OP=")] OPERATOR,
		[Description("CNT=")] CENTERS,
		/// <summary>
		/// Another name for CENTERS, same value and prefix.
		/// </summary>
		[Description("CNT=")] Centers = CENTERS,
	}
}
