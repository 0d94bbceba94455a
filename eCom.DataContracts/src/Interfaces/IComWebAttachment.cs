namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: A message attachment as base64 text (Web service version)
    /// </summary>
    public interface IComWebAttachment
    {
        string AttachmentBase64 { get; set; }
        string Name { get; set; }
        string MimeType { get; set; }
    }
}
