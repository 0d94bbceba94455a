/*
 * Layouts for self-service sections, stored as short, each with a Portuguese Description label.
 * FullScreen takes 0, so a default value is the start panel. Card layouts for activities, tickets,
 * packages, reservations and services take numbers from 19, and fixed cards take 988 to 1000.
 */
using ESPORT.Attributes;
using System.ComponentModel;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum SelfServiceSectionLayout : short
    {
        [Description("Painel Inicial")]
        FullScreen = 0,

        [Description("Família de Planos")]
        Activities = 19,

        [Description("Atividade")]
        ActivityCard = 20,

        [Description("Família de Bilhetes")]
        TicketFamily = 21,

        [Description("Bilhete")]
        TicketCard = 22,

        [Description("Plano")]
        PackageCard = 23,

        [Description("Atividades Geral")]
        AllActivitiesCard = 24,

        [Description("UL")]
        FreeUseCardWithImage = 25,

        [Description("UL")]
        FreeUseCardWithButton = 26,

        [Description("Bilhetes Geral")]
        AllTicketsCard = 24,

        [Description("Reservas")]
        Reservations = 28,

        /// <summary>
        /// Services 29 ends the card range; 30 to 987 are unassigned.
        /// </summary>
        [Description("Serviços")]
        Services = 29,

        /// <summary>
        /// The FixedCards_ members run from 988 to 995, skip 996 and 997, and end with 998 to 1000.
        /// </summary>
        [Description("Consulta de Atividades")]
        FixedCards_ActivitiesTour = 988,

        [Description("Consulta de Bilhetes")]
        FixedCards_TicketsTour = 989,

        [Description("QRCode")]
        FixedCards_QRCode = 990,

        [Description("Adere Já")]
        FixedCards_Adere = 991,

        [Description("Cartão de Cidadão")]
        FixedCards_CC = 992,

        [Description("Try Me Free")]
        FixedCards_TryMeFree = 993,

        [Description("Linguagens")]
        FixedCards_Language = 994,

        [Description("Marcação de Aulas")]
        FixedCards_CheckIn = 995,

        [Description("Informação")]
        FixedCards_Customer = 998,

        [Description("Pagamento")]
        FixedCards_Payments = 999,

        [Description("Indicadores")]
        FixedCards_Indicators = 1000
    }
}
