/*
 * Declares two separate int-backed enums, Tax_UnidUt numbered 0 to 39 and Tax_UnidUtGrouped
 * numbered 0 to 13, and nothing here maps one onto the other.
 */
namespace ESPORT.Enums
{
    public enum Tax_UnidUt
    {
        /// <summary>
        /// The numbers are explicit and contiguous, so any stored integer depends on each number
        /// keeping its name.
        /// </summary>
        HLTT = 0,
        HLTL = 1,
        HAFE = 2,
        HAT  = 3,
        MR   = 4,
        MS   = 5,
        SE   = 6,
        QU   = 7,
        AD = 8,
        Anual = 9,
        Custom = 10,
        DAUL = 11,
        DDIA = 12,
        DHOR = 13,
        DSEG = 14,
        DSER = 15,
        DSES = 16,
        Diaria = 17,
        Hora = 18,
        Hour = 19,
        Linhadoceiros = 20,
        MaintenanceFee = 21,
        Mensal = 22,
        R = 23,
        Reduzida = 24,
        Reserva = 25,
        Reservation = 26,
        ResidenceFee = 27,
        RestauranteEscolar = 28,
        SchedulingFee = 29,
        Scholarship = 30,
        ScientificArea = 31,
        Semanal = 32,
        Semestral = 33,
        Service = 34,
        Serviço = 35,
        StudentTax = 36,
        YearlyReservation = 37,
        pessoa = 38,
        Tempos = 39,
    }

    public enum Tax_UnidUtGrouped
    {
        /// <summary>
        /// Anual is 9 in both enums, but Semestral is 13 here and 33 in Tax_UnidUt, so a cast
        /// between them matches names only by chance.
        /// </summary>
        Aulas           = 0,
        LivreTransito   = 1,
        UtilizacaoLivre = 2,
        SenhasSessoes   = 3,
        PersonalTrainer = 4,
        MarcacaoRecintos= 5,
        MarcacaoServicos = 6,
        Quotas          = 7,
        Outras          = 8,
        Anual = 9,
        NUT = 10,
        Normal = 11,
        Periodica = 12,
        Semestral = 13,
    }
}
