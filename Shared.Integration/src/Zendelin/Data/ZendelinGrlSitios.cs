/*
 * Plain five-string record, whose GrlFreguesia and GrlSitio share names with ZendelinGrlFreg and
 * ZendelinGrlEntity properties.
 */
namespace Shared.Integration.Zendelin.Data
{
	public class ZendelinGrlSitios
	{
		public string GrlFreguesia { get; set; }
		public string GrlSitio { get; set; }
		public string GrlDesigSitio { get; set; }
		public string GrlInformSitio { get; set; }
		public string GrlCodIneSitio { get; set; }
	}
}
