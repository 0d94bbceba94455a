namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: A message attachment as raw bytes
    /// </summary>
    public interface IComAttachment
    {
        byte[] Attachment { get; set; }
        string Name { get; set; }
        string MimeType { get; set; }
    }
}
