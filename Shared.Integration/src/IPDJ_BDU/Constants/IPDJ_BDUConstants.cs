/*
 * Holds the client-access API version path as a constant, with leading and trailing slashes.
 */
namespace Shared.Integration.IPDJ_BDU.Constants
{
    public static class IPDJ_BDUConstants
    {
        public const string API_VER = "/api/client-access/v1/";
    }
}
