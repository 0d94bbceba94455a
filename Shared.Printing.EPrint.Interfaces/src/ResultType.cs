/*
 * Selects the output form requested from PrintDocument, numbered 0 to 6.
 */
namespace Shared.Printing.EPrint.Interfaces
{
    public enum ResultType
    {
        File = 0,
        BMPFile = 1,
        Stream = 2,
        Browser = 3,
        ByteArray = 4,
        PrintFile = 5,
        Base64 = 6
    }
}
