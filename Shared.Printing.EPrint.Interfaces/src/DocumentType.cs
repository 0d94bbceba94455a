/*
 * Lists the layouts a document can be printed in, each pinned to an explicit integer from 0 to 14,
 * so stored numbers keep mapping to the same member.
 */
namespace Shared.Printing.EPrint.Interfaces
{
    public enum DocumentType
    {
        Predefinido = 0,
        Empresarial = 1,
        Internacional = 2,
        Profissional = 3,
        ClassicoA5 = 4,
        Talao60mm = 5,
        Talao75mm = 6,
        Talao80mm = 7,
        Personalizado = 8,
        ClassicoTalaoGaltaLor = 9,
        ClassicoA4Galtalor = 10,
        ClassicoA5Galtalor = 11,
        OutrosModelos = 12,
        PDF = 13,
        Voucher = 14
    }
}
