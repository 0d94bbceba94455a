/*
 * Plain pair of an integer code and its description text.
 */
namespace Shared.Integration.Zendelin.Data
{
	public class ZendelinGrlTpMor
	{
		public int GrlTpMorada { get; set; }
		public string GrlTpMorDesig { get; set; }
	}
}
