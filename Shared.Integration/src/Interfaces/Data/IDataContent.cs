/*
 * Contract for a file's content, carried as Base64 text or raw bytes, with a MIME type and a
 * PrepareContent call that returns a bool.
 */
namespace Shared.Integration.Interfaces.Data
{
    public interface IDataContent
    {
        string ID { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string MimeType { get; set; }
        string ContentBase64 { get; set; }
        byte[] ContentBytes { get; set; }
        bool PrepareContent();
    }
}
