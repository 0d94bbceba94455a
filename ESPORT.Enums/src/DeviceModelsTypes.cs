/*
 * Device models marked WebServiceIncluded. Their values are implicit, 0 to 5 in declaration order,
 * so adding or moving a member renumbers those after it.
 */
using System.ComponentModel;
using ESPORT.Attributes;

namespace ESPORT.Enums
{
	[WebServiceIncluded]
	public enum DeviceModelsTypes
	{
		[Description("BELLATIX-SELLYU-32")] BELLATIXSELLYU32,
		[Description("BELLATIX-SELLYU-22")] BELLATIXSELLYU22,
		[Description("KIOSK-STANDARD (1280X1024)")] KioskStandard_1280x1024,
		[Description("DEPOLOX Pool E 700 P")] DEPOLOX_Pool_E_700_P,
		[Description("KIOSK")] Kiosk,
		[Description("KIOSK-TERMINAL")] WithIncorporatedTerminal,
	}
}
