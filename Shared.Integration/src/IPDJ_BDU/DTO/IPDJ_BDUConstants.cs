/*
 * Declares the same API version path constant under the DTO namespace with the same class name, so
 * code that imports both namespaces must qualify it.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    public static class IPDJ_BDUConstants
    {
        public const string API_VER = "/api/client-access/v1/";
    }
}
