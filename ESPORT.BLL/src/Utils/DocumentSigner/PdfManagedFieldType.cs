/*
 * Enumerates the kinds of managed PDF fields as short values.
 */
namespace ESPORT.BLL.Utils.DocumentSigner
{
    public enum PdfManagedFieldType : short
    {
        /// <summary>
        /// With no explicit values, ManagerSignature is 0 and is therefore the default value of
        /// this type.
        /// </summary>
        ManagerSignature,
        ClientSignature,
        PARQ,
        RGPD,

    }
}
