/*
 * Holds the inputs for an MBWay notification check: a request URL, credential and header fields,
 * and Doc and NextKey values. All of these are plain settable strings with no validation.
 */
namespace Shared.Pagamentos.Interfaces
{
	public class MBWayCheckNotificationObject
	{
		public string RequestUrl { get; set; }
		public string HeaderCode { get; set; }
		public string CIN { get; set; }
		public string UserID { get; set; }
		public string Password { get; set; }
		public string EntityID { get; set; }
		public string AuthorizationHeader { get; set; }
		public string ApiKey { get; set; }
		public string ProviderID { get; set; }
		public string Doc { get; set; }
		public string NextKey { get; set; }
	}
}
