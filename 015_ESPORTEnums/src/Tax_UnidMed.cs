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
        [Description("Ano Civil")]
        ACivil = 12,
        
        /// <summary>
        /// Hora to Semanal come after ACivil, so existing numbers stay unchanged; keep appending
        /// here.
        /// </summary>
        [Description("Hora")]
        Hora = 13,
        [Description("Diário")]
        Dia = 14,
        [Description("Quinzenal")]
        Quinzenal = 15,
        [Description("Semanal")]
        Semanal = 16,
    }
}
