using System.Drawing;

namespace ESPORT.Interfaces
{
    /// <summary>
    /// What signs a PDF: a signature image, a certificate, or both, with the signer's details.
    /// </summary>
    public interface ISignature
    {
        SignatureTypes Signature { get; set; }

        string SignerName { get; set; }

        string Reason { get; set; }

        string Location { get; set; }

        Image SignatureImage { get; set; }

        byte[] CertificateData { get; set; }

        string CertificatePass { get; set; }
    }
}
