/*
 * Single image as a base64 string, fetched for each person in the photo step.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    public class ImageClientDTO
    {
        public string imageAsBase64 { get; set; }
    }
}
