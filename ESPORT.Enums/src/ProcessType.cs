/*
 * Identifies kinds of background process, stored as short, each labelled by a Portuguese
 * Description. Values 1 to 14 are payment, billing and integration processes. A second block
 * starting at 20000 holds mail, third-party invoicing, SAF-T, staff fee, edit-notification and
 * access-control processes.
 */
using System.ComponentModel;

namespace ESPORT.Enums
{
    public enum ProcessType : short
    {
        /// <summary>
        /// None and Generic both equal 0, so a stored 0 can't tell them apart, and Enum.ToString
        /// may return either name. Only None carries a Description, so a label looked up through
        /// the Generic field finds none.
        /// </summary>
        [Description("Notificação Genérica")]
        None = 0,
        Generic = 0,
        /// <summary>
        /// ServicePayments members 1 to 4 and 8 are labelled as service-payment steps: create the
        /// emission, generate Multibanco references, send emission mails, send reception mails, and
        /// validate payments.
        /// </summary>
        [Description("Criação de Pagamento de Serviços")]
        ServicePayments_CreateEmission = 1,
        [Description("Gerar Referências Multibanco")]
        ServicePayments_GenerateReferences = 2,
        [Description("Envio de Mails de Emissão")]
        ServicePayments_SendEmissionMails = 3,
        [Description("Envio de Mails de Receção")]
        ServicePayments_SendReceptionMails = 4,
        [Description("Processo de notificações")]
        Refunds_DummyProcessForNotification = 5,
        [Description("Verificação de Recibos")]
        Integration_CheckForReceipts = 6,
        [Description("Processo de reversals")]
        Reversals_ProcessForNotification = 7,
        [Description("Validação de Pagamentos")]
        ServicePayments_ValidatePayments = 8,
        [Description("Emissão de Pagamentos Recorrentes")]
        RecurrentPayments_CreateEmission = 9,
        [Description("Criação de Pagamentos Recorrentes")]
        RecurrentPayments_GeneratePayments = 10,
        [Description("Emissão de Pagamentos SDD")]
        SDDPayments_CreateEmission = 11,
        [Description("Emissão de Pagamentos Regulares")]
        RegularBilling_CreateEmission = 12,
        [Description("Criação de Pagamentos Regulares")]
        RegularBilling_GenerateDocuments = 13,
        [Description("Emissão de Faturação Eletrónica")]
        ElectronicBilling_ProcessDocuments = 14,
        /// <summary>
        /// The second block runs from 20000 to 20012 without gaps and fits the short range, whose
        /// top is 32767.
        /// </summary>
        [Description("Envio de EMail")]
        Email = 20000,
        [Description("Verificação de faturação de terceiros")]
        InvoiceVerification = 20001,
        [Description("Processamento de faturação de terceiros")]
        InvoiceProcess = 20002,
        [Description("Emissão de ficheiros SAF-T")]
        EmissaoDeSafT = 20003,
        [Description("Verificação de valores de honorários")]
        EmployeeVerification = 20004,
        [Description("Emissão de valores de honorários")]
        EmployeeValuesIssue = 20005,
        [Description("Edição de Planos")]
        Activities_DummyProcessForNotification = 20006,
        [Description("Edição de Bilhetes")]
        Tickets_DummyProcessForNotification = 20007,
        [Description("Edição de Secções")]
        Sections_DummyProcessForNotification = 20008,
        [Description("e-Mail de notificação de anonimização")]
        AnonimizeEmailProcessing = 20009,
        [Description("Criação de ficheiro para controlo de acessos offline")]
        AccessControlOfflineFileCreation = 20010,
        [Description("Saida automática de utentes nas instalações")]
        AccessControlRemoveEntries = 20011,
        [Description("Bloqueio de Utilizadores")]
        UsersBlocking = 20012
    }
}
