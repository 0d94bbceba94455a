using System.ComponentModel;

namespace ESPORT.Enums
{
    /// <summary>
    /// Representa a informação do tipo de pagamento de um DocApagar, ver tabela GNR_op_documento/tipo_doc_pagamento
    /// </summary>
    /// <remarks>
    /// (Algumas Premissas caso se altere o modo de pagamento com caixa aberta: SE O UTILIZADOR JA
    /// FOI ALTERADO, NAO CORRIGIR, O CALCULO NÃO ESTÁ CORRETO MAS SOMA SEMPRE 0)
    /// 
    /// Seguem as premissas que foram usadas para os cálculos:
    /// 
    /// Alteração de Utilização Livre para qualquer outro que não seja Numerário:
    /// Premissa:	Passo 1: Apagar os dados (linha de caixa e linha de utilização) - NÃO VOLTAR A META
    ///             Passo 2: Faz EXP - Desfaz do ACTIVITY os DIAS ACUMULADOS E CRÉDITOS
    ///			
    /// Alteração para Numerário de qualquer outro, excepto UL:
    /// Premissa:	Passo 1: Apagar os dados (linha de caixa e linha de utilização) - NÃO VOLTAR A META
    ///             Passo 2: Faz EXP - Desfaz do ACTIVITY os DIAS ACUMULADOS E CRÉDITOS
    ///             
    /// Alteração de Voucher para outro que não seja UL:
    /// 
    /// Começar por validar se existe numa caixa/cca ABERTA ou na caixa atual. Se não existir, não será possível
    /// fazer a alteração, terá de ser regularizado a dívida primeiro;
    /// 
    /// Premissa:	Passo 1: Apagar os dados (linha de caixa, linha de utilização e linha de cca(se existir)) - NÃO VOLTAR A META
    ///             Passo 2: Faz valão de CC igual aos dias acumulados - por forma a não devolver a venda do plano + UL
    ///             Passo 3: Faz EXP - Desfaz do ACTIVITY os DIAS ACUMULADOS E CRÉDITOS
    /// </remarks>
    public enum PaymentType
    {
        /// <summary>
        /// 0 means no payment type is set, and it is the enum default.
        /// </summary>
        [Description("Não definido")]
        _NULL = 0,

        [Description("Numerario")]
        Num = 1,

        [Description("Cheque")]
        CH = 2,

        [Description("Multibanco")]
        MB = 3,

        [Description("Transferência Bancária")]
        TRF = 4,

        [Description("Débito Directo")]
        DD = 5,

        [Description("Pagamento de Serviços")]
        PS = 6,

        [Description("Visa")]
        VISA = 7,

        [Description("American Express")]
        AMERICAN = 8,

        /// <summary>
        /// -- Não serve para sacar CCa()
        /// -- Não dá para alterar para outro tipo de pagto, há de se cancelar e re-vender
        /// </summary>
        [Description("Utilização Livre")]
        UL = 9,

        [Description("Voucher")]
        VOUCHER = 10,

        [Description("Troco")]
        TROCO = 11,

        /// <summary>
        /// The values jump from 11 to 20 and later skip numbers. They follow the tipo_doc_pagamento
        /// table named above, so they must not be renumbered.
        /// </summary>
        [Description("Facturação à Empresa")]
        FACTEMP = 20,

        [Description("MPOS")]
        MPOS = 23,

        [Description("VISA – 3DSecure")]
        VISA_3DSecure = 30,
        
        [Description("PayPal")]
        PayPal = 31,

        [Description("MBWay")]
        MBWay = 33,

        /// <summary>
        /// 99 stands for a payment split across several types.
        /// </summary>
        [Description("MULTI")]
        MULTI = 99,
        /// <summary>
        /// Visa is another name for VISA (same number and label). The online payment kinds that follow
        /// have no tipo_doc_pagamento row, so they take numbers past MULTI.
        /// </summary>
        [Description("Visa")]
        Visa = VISA,
        [Description("Referência Multibanco")]
        Referencia = 100,
        [Description("Visa")]
        VisaPayment = 101,
        [Description("Valor Nulo")]
        ValorNulo = 102,
    }
}
