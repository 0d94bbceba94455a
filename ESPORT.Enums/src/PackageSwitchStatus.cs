using ESPORT.Attributes;
using System.ComponentModel;

namespace ESPORT.Enums
{
    /// <summary>
    /// The values skip 3. The two pending states, 4 and 5, describe a switch waiting on payment
    /// rather than a rule of the plan.
    /// </summary>
    [WebServiceIncluded]
    public enum PackageSwitchStatus : short
    {
        /// <summary>
        /// O plano não permite transferência de níveis
        /// Descrição:
        /// "Não permitir transferência de nível"
        /// </summary>
        [Description("Não permitir transferência de nível")]
        Disabled = 0,

        /// <summary>
        /// O plano apenas permite transferência para níveis superiores (mais caros)
        /// Descrição:
        /// "Apenas permitir mudar para níveis acima"
        /// </summary>
        [Description("Apenas permitir mudar para níveis acima")]
        UpgradeOnly = 1,

        /// <summary>
        /// O plano permite transferência para qualquer outro nível
        /// Descrição:
        /// "Permitir mudar para qualquer nível"
        /// </summary>
        [Description("Permitir mudar para qualquer nível")]
        UpgradeAndDowngrade = 2,

        /// <summary>
        /// Transferência para o plano neste estado - apenas para apresentar na área operacional aos operadores, e efetuar a ação no websales necessária depois de o utente efetuar o seu pagamento
        /// Descrição:
        /// "SDD"
        /// </summary>
        [Description("SDD")]
        PendingSDDPayment = 4,

        /// <summary>
        /// Transferência para o plano neste estado - apenas para apresentar na área operacional aos operadores, e efetuar a ação no websales necessária depois de o utente efetuar o seu pagamento
        /// Descrição:
        /// "MB"
        /// </summary>
        [Description("MB")]
        PendingMBPayment = 5
    }
}
