namespace Shared.Printing.EPrint.Interfaces
{
    /// <summary>
    /// Numeric values are explicit so stored or passed integers keep their meaning; do not renumber
    /// existing entries.
    /// </summary>
    public enum DocumentType
    {
        PrintClassico = 0,
        PrintEmpresarial = 1,
        PrintInternacional = 2,
        PrintProfissional = 3,
        PrintA5 = 4,
        PrintTalao60mm = 5,
        PrintTalao75mm = 6,
        PrintTalao80mm = 7,
        PrintPersonalizado = 8,
        PrintTalaoGaltalor = 9,
        PrintA4Galtalor = 10,
        PrintA5Galtalor = 11,
        PrintOutrosModelos = 12
    }
}
