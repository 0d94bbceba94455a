/*
 * Tax kinds numbered 0 to 22 without gaps. Period, Periodos, mensal and Mensalidades are separate
 * members with distinct values despite their similar names.
 */
namespace ESPORT.Enums
{
    /// <summary>
    /// Representa o tipo de impostos
    /// </summary>
    public enum Tax_Tipo
    {
        Carregamento = 0,
        Pontual = 1,
        Regular = 2,
        A = 3,
        Avulso = 4,
        C = 5,
        DI = 6,
        Diverse = 7,
        EntradasPerpetuas = 8,
        Exame = 9,
        G = 10,
        Livre = 11,
        Mensalidades = 12,
        P = 13,
        PRIMEIROSSOCIOS = 14,
        Period = 15,
        Periodos = 16,
        ULTIMOS_X_DIAS = 17,
        Year = 18,
        eVoucher = 19,
        mensal = 20,
        Época = 21,
        Quota = 22,
    }
}
