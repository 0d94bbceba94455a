/*
 * Names the kinds of section a portal page can be built from, stored as short, each with a
 * Portuguese Description that serves as its label. Every number is written out, so members can be
 * added or reordered without shifting stored values. The numbering has gaps, though, and a number
 * in a gap casts to an unnamed value that Enum.IsDefined rejects. User-area, payment-method and
 * page-structure members sit in ranges of their own.
 */
using ESPORT.Attributes;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum PortalSectionType : short
    {
        #region - Public -
        /// <summary>
        /// TopBanner starts at 1, so default(PortalSectionType), which is 0, names no section.
        /// </summary>
        [Description("Capa")]
        TopBanner = 1,
        [Description("Famílias de planos")]
        PackageFamilies = 2,
        [Description("Sobre Nós")]
        AboutUs = 3,
        [Description("Personel")]
        Personel = 4,
        [Description("Galeria")]
        Gallery = 5,
        [Description("Clubes")]
        Centers = 6,
        [Description("Planos")]
        Packages = 7,
        [Description("Horários")]
        Schedules = 8,
        [Description("Rodapé")]
        Footer = 9,
        [Description("Planos Promo")]
        PackagesPromo = 10,
        [Description("Assinar")]
        Agreement = 11,
        [Description("Carrinho de Compras")]
        Shopping = 12,
        [Description("Pagamento")]
        Payment = 13,
        [Description("Bilhetes")]
        Tickets = 14,
        [Description("Entrar")]
        Login = 15,
        [Description("Registar")]
        Register = 16,
        [Description("Password")]
        Password = 17,
        [Description("Carregar Cartão")]
        FreeUse = 18,
        [Description("Situação Financeira")]
        UserFinancialSituation = 19,
        [Description("Extrato Financeiro")]
        UserFinancialExtract = 20,
        [Description("Staff")]
        Staff = 21,
        [Description("Indicadores")]
        Statistics = 22,
        [Description("Famílias de Bilhetes")]
        TicketFamilies = 23,
        [Description("Situação Financeira")]
        UserAlerts = 24,
        [Description("Check-in")]
        UserCheckin = 25,
        [Description("Compras do Utente")]
        UserShopping = 26,
        [Description("Atividades do Utente")]
        UserActivities = 27,
        [Description("Perfil")]
        UserPhoto = 28,
        [Description("QRCode")]
        UserQRCode = 29,
        [Description("Área Pessoal")]
        UserPersonalArea = 30,
        [Description("Alterar senha de acesso")]
        ChangePassword = 31,
        [Description("Recuperar senha de acesso")]
        RecoverPassword = 32,
        [Description("Secção Geral")]
        CustomSection = 33,
        [Description("Dados Pessoais")]
        UserPersonalData = 34,
        [Description("Editar Dados Pessoais")]
        UserPersonalDataEdit = 35,
        [Description("Marcação de aulas")]
        CheckIn = 36,
        [Description("Marcação de aulas (Agradecimento)")]
        CheckInComplete = 37,
        [Description("Alterar endereço de email")]
        ChangeEmail = 38,
        [Description("Recolher Contacto")]
        Contact = 39,
        [Description("Experimentar de graça")]
        TryMeFree = 40,
        [Description("Separador")]
        Separator = 41,
        [Description("Perguntas Frequentes")]
        FAQ = 42,
        [Description("Serviços")]
        Services = 43,
        [Description("Testemunhos")]
        Reviews = 44,
        [Description("Clientes e Parceiros")]
        Clients = 45,
        [Description("Cronologia")]
        Timeline = 46,
        [Description("Erro")]
        Error = 47,
        [Description("Agregado familiar")]
        UserFamily = 48,
        [Description("Familiares")]
        Family = 49,
        [Description("Imagem de fundo")]
        Background = 50,
        [Description("Icone para marcador do google maps")]
        PinIcon = 51,
        [Description("Redes sociais")]
        SocialNetworks = 52,
        [Description("Carrinho de compras")]
        ShoppingCart = 53,
        /// <summary>
        /// Languages 54 ends the first run of consecutive numbers, which began at 1.
        /// </summary>
        [Description("Idiomas")]
        Languages = 54,
        /// <summary>
        /// Numbering resumes at 70, leaving 55 to 69 unassigned. Evaluations and UserEvaluations
        /// form a pair, as do Reservations and UserReservations: each section has a User-prefixed
        /// partner numbered one higher.
        /// </summary>
        [Description("Avaliações")]
        Evaluations = 70,
        [Description("Avaliação de modalidades")]
        UserEvaluations = 71,
        [Description("Reservas")]
        Reservations = 72,
        [Description("Reservas do utente")]
        UserReservations = 73,
        /// <summary>
        /// Members 74 to 77 are history sections, one per kind of record: entries and exits, class
        /// bookings, group classes and free use.
        /// </summary>
        [Description("Histórico de entradas e saídas")]
        UserAccessControl = 74,
        [Description("Histórico de marcação de aulas")]
        UserClassScheduleControl = 75,
        [Description("Histórico de aulas de grupo")]
        UserGroupScheduleControl = 76,
        [Description("Histórico de Utilização Livre")]
        UserFreeUseControl = 77,
        [Description("Declaração do Consentimento do Certificado Digital COVID da EU")]
        CertificateConsents = 78,
        [Description("Serviços do utente")]
        UserServices = 79,
        [Description("Marcação de Serviços")]
        ServicesScheduling = 80,
        [Description("Notícias")]
        News = 81,
        [Description("Venda de Vouchers")]
        VouchersSell = 82,
        [Description("Consumo de Vouchers")]
        VouchersConsume = 83,
        [Description("Vouchers do Utente")]
        UserVouchers = 84,
        [Description("Formulário")]
        Form = 85,
        /// <summary>
        /// UserRecurringPayments 86 ends the second run, and 87 to 90 are unassigned. The same
        /// number 86 is MenuCentered in PortalSectionLayout, so values of the two enums must not be
        /// cast into each other.
        /// </summary>
        [Description("Pagamentos Recorrentes")]
        UserRecurringPayments = 86,
        /// <summary>
        /// Payment-method sections take 91 to 95, one per payment channel, with PaymentMethods_User
        /// labelled as other payment methods.
        /// </summary>
        [Description("Meios de Pagamento (MPos)")]
        PaymentMethods_MPos = 91,
        [Description("Meios de Pagamento (Ref. Multibanco)")]
        PaymentMethods_MB = 92,
        [Description("Meios de Pagamento (MBWay)")]
        PaymentMethods_MBWay = 93,
        [Description("Meios de Pagamento (Visa 3DSecure)")]
        PaymentMethods_Visa = 94,
        [Description("Outros meios de pagamento")]
        PaymentMethods_User = 95,

        /// <summary>
        /// From 96 on, the members are page-structure parts. Layout 98 and UserContent 99 match the
        /// like-named PortalSectionLayout members, while 96 and 97 there are UserMenuFixed and
        /// UserMenuPopup.
        /// </summary>
        [Description("Menu do Utente")]
        UserMenu = 96,
        [Description("Menu Superior")]
        Menu = 97,
        [Description("Layout")]
        Layout = 98,
        [Description("Conteúdo do Utilizador")]
        UserContent = 99,
        /// <summary>
        /// Indicators 100 is the highest value, well inside the short range of -32768 to 32767.
        /// </summary>
        [Description("Indicadores Manutenção")]
        Indicators = 100
        #endregion
    }
}
