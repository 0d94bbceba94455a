/*
 * Lists the units a charge or usage can be measured in, from periods such as Anual, Mensal or Hora
 * to counts such as Senhas, Refeicoes or Metros. Each member has a fixed number, running without
 * gaps from 0 to 87, and a display label in a System.ComponentModel DescriptionAttribute that can
 * be read back through reflection. Several members share a meaning or a label, so display text
 * doesn't identify a member, while the number or the exact name does.
 */
using ESPORT.Resources;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
namespace ESPORT.Enums
{
    /// <summary>
    /// Values are explicit and not in label order, so they are likely stored or exchanged as
    /// numbers; add new entries at the end and never renumber.
    /// </summary>
    public enum Tax_UnidMed
    {
        [Description("Anual")]
        Anual = 0,
        [Description("Bimestral")]
        Bimestral = 1,
        [Description("Época")]
        Epoca = 2,
        [Description("Valor")]
        Valor = 3,
        [Description("Senhas")]
        Senhas = 4,
        [Description("Mensal")]
        Mensal = 5,
        [Description("N Dias")]
        NDias = 6,
        [Description("Plano Pagamentos")]
        PlanoPagamentos = 7,
        [Description("Semestral")]
        Semestral = 8,
        [Description("Senhas Sessões")]
        SenhasSessoes = 9,
        [Description("Trimestral")]
        Trimestral = 10,
        [Description("Unidade")]
        Unid = 11,
        /// <summary>
        /// Ano Civil is also the label of AnoCivil (19), so mapping this text back to a member has
        /// two candidates.
        /// </summary>
        [Description("Ano Civil")]
        ACivil = 12,
        
        /// <summary>
        /// Hora to Semanal come after ACivil, so existing numbers stay unchanged; keep appending
        /// here.
        /// </summary>
        [Description("Hora")]
        Hora = 13,
        /// <summary>
        /// Dia is shown as Diário, while Diario (28) shows the same word without the accent.
        /// </summary>
        [Description("Diário")]
        Dia = 14,
        [Description("Quinzenal")]
        Quinzenal = 15,
        [Description("Semanal")]
        Semanal = 16,
        /// <summary>
        /// Members 17 to 74 are sorted by name in ordinal order, uppercase before lowercase, which
        /// is why data and declarac come after W.
        /// </summary>
        [Description("A")]
        A = 17,
        [Description("Ano")]
        Ano = 18,
        [Description("Ano Civil")]
        AnoCivil = 19,
        [Description("Anos")]
        Anos = 20,
        [Description("BILHETE COMBO")]
        BILHETE_COMBO = 21,
        [Description("Bimestre")]
        Bimestre = 22,
        [Description("Bimestres")]
        Bimestres = 23,
        [Description("C")]
        C = 24,
        [Description("Candidatura Homologada")]
        CandidaturaHomologada = 25,
        [Description("Conta Unica")]
        ContaUnica = 26,
        [Description("Day")]
        Day = 27,
        [Description("Diario")]
        Diario = 28,
        [Description("Dias")]
        Dias = 29,
        [Description("Epoca Desportiva")]
        EpocaDesportiva = 30,
        [Description("Epocas")]
        Epocas = 31,
        [Description("Epocas Especiais")]
        Epocas_Especiais = 32,
        [Description("Fim De Semana")]
        FimDeSemana = 33,
        [Description("Horas")]
        Horas = 34,
        [Description("M")]
        M = 35,
        [Description("MP")]
        MP = 36,
        [Description("Mediacao")]
        Mediacao = 37,
        [Description("Mensais")]
        Mensais = 38,
        [Description("Mes")]
        Mes = 39,
        [Description("Meses")]
        Meses = 40,
        [Description("Metros")]
        Metros = 41,
        [Description("Modalidade Candidato")]
        ModalidadeCandidato = 42,
        [Description("Modalidade Detail")]
        ModalidadeDetail = 43,
        [Description("NA")]
        NA = 44,
        [Description("Nenhum")]
        Nenhum = 45,
        [Description("One Week")]
        OneWeek = 46,
        [Description("P")]
        P = 47,
        [Description("Periodo")]
        Periodo = 48,
        [Description("Q")]
        Q = 49,
        [Description("Quinzena")]
        Quinzena = 50,
        [Description("R")]
        R = 51,
        [Description("Refeicoes")]
        Refeicoes = 52,
        [Description("Refeicoes Def")]
        RefeicoesDef = 53,
        [Description("SDias")]
        SDias = 54,
        /// <summary>
        /// SEMANAL differs from Semanal (16) only in letter case, so a case-insensitive parse of
        /// the name can't tell which one is meant; parse with case kept.
        /// </summary>
        [Description("SEMANAL")]
        SEMANAL = 55,
        [Description("Semestrais")]
        Semestrais = 56,
        [Description("Semestre")]
        Semestre = 57,
        [Description("Semestre Extensivo")]
        SemestreExtensivo = 58,
        [Description("Semestres")]
        Semestres = 59,
        [Description("Sessoes")]
        Sessoes = 60,
        [Description("Trimestrais")]
        Trimestrais = 61,
        [Description("Trimestre")]
        Trimestre = 62,
        [Description("Trimestres")]
        Trimestres = 63,
        [Description("Two Week")]
        TwoWeek = 64,
        [Description("U")]
        U = 65,
        [Description("ULTIMOSXDIAS")]
        ULTIMOSXDIAS = 66,
        [Description("Unica")]
        Unica = 67,
        [Description("Universal")]
        Universal = 68,
        [Description("Utilizacao")]
        Utilizacao = 69,
        [Description("Utilizacao Anual")]
        UtilizacaoAnual = 70,
        [Description("VA")]
        VA = 71,
        [Description("W")]
        W = 72,
        [Description("data")]
        data = 73,
        [Description("declarac")]
        declarac = 74,
        /// <summary>
        /// From here the UnidTempo_ members reuse labels already taken: Quinzena (50), Bimestre
        /// (22), Trimestre (62), Semestre (57), Ano (18) and Época (2), while Segunda-feira, Aula,
        /// Mandato and N Dias Desde are new.
        /// </summary>
        [Description("Quinzena")]
        UnidTempo_Quinzena = 75,
        [Description("Segunda-feira")]
        UnidTempo_SegundaFeira = 76,
        [Description("Dia")]
        UnidTempo_Dia = 77,
        [Description("Aula")]
        UnidTempo_Aula = 78,
        [Description("Bimestre")]
        UnidTempo_Bimestre = 79,
        [Description("Trimestre")]
        UnidTempo_Trimestre = 80,
        [Description("Semestre")]
        UnidTempo_Semestre = 81,
        [Description("Ano")]
        UnidTempo_Ano = 82,
        [Description("Mandato")]
        UnidTempo_Mandato = 83,
        [Description("Época")]
        UnidTempo_Epoca = 84,
        [Description("N Dias Desde")]
        UnidTempo_NDiasDesde = 85,
        [Description("UDUsage")]
        UDUsage = 86,
        /// <summary>
        /// UDAmount ends an unbroken run from 0 to 87, so a stored number maps to a named member
        /// exactly when it lies in that range; C# still lets any int be cast to this enum, so a
        /// range check or Enum.IsDefined is needed before trusting one.
        /// </summary>
        [Description("UDAmount")]
        UDAmount = 87,
    }
}
