/*
 * Pairs a configuration section name with a URL and credentials, all settable except Section.
 */
namespace ESPORT.Interfaces.Services
{
    public interface IHttpServiceSettings
    {
        string Section { get; }
        string WsrUrl { get; set; }
        string WsrUserName { get; set; }
        string WsrPassWord { get; set; }
    }
}
