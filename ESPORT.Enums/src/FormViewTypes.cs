/*
 * Declares three enums, IntegrationType, IndicatorType and FormViewTypes, in which every member
 * carries both a Display name and a Description. Attribute values like these are only reachable
 * through reflection, so the strings matter only to code that reads them. The explicit numbers fix
 * each member's value whatever its position, so reordering lines does not change stored or cast
 * values. In FormViewTypes, Display(Name) is the page label, and Description is usually a path of
 * the form /Controller/Action.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using ESPORT.Attributes;
using ESPORT.Resources;

namespace ESPORT.Enums
{
    /// <summary>
    /// Only SSO is named, with the explicit value 12, so default(IntegrationType), which is 0,
    /// matches no member.
    /// </summary>
    public enum IntegrationType : int
    {
        [Display(Name = "Single Sign On")] [Description("Single Sign On")]SSO = 12,
    }

    /// <summary>
    /// Backed by short, so values are 16-bit. None is 0, which makes it the value an unassigned
    /// field of this type holds.
    /// </summary>
    public enum IndicatorType : short
    {
        [Display(Name = "Não definido")] [Description("Não definido")]None = 0,
        [Display(Name = "Cloro")] [Description("Cloro")]Chlorine = 1,
        [Display(Name = "PH")] [Description("PH")]PH = 2,
        [Display(Name = "OPR")] [Description("OPR")]OPR = 3,
        [Display(Name = "Cloro total")] [Description("Cloro total")] TotalChlorine = 4,
        [Display(Name = "Conductividade")] [Description("Condutividade")] Conductivity = 5,
        [Display(Name = "Temperatura")] [Description("Temperatura")] Temperature= 6,
        [Display(Name = "Floculação")] [Description("Floculação")] Flocculation= 7,
        [Display(Name = "Circulação")] [Description("Circulação")] Circulation= 8,
    }

    /// <summary>
    /// Backed by short like IndicatorType. The explicit numbers run 0 to 76 with no gaps, so
    /// casting any short in that range gives a named page.
    /// </summary>
    [WebServiceIncluded]
    public enum FormViewTypes : short
    {
        /// <summary>
        /// The first five members, 0 to 4, form the pool account flow, starting with the email
        /// check and ending with user creation.
        /// </summary>
        [Display(Name = "Verificar Email")][Description("/Account/Login")] AccountPoolEmailValidation = 0,
        [Display(Name = "Entrar")] [Description("/Account/Login2")]  AccountPoolLogin = 1,
        [Display(Name = "Validar NIF")] [Description("/Account/CheckVAT")] AccountPoolNIFValidation = 2,
        [Display(Name = "Registar")] [Description("/Account/Code")] AccountPoolRegisterUser = 3,
        [Display(Name = "Criar Utente")] [Description("/Account/RegisterUser")] AccountPoolCreateNewUser = 4,
        
        /// <summary>
        /// Members 5 to 8 form the gym account flow. AccountGymRegisterUser shares the path
        /// /Account/Code with AccountPoolRegisterUser at 3, so a path does not map back to a single
        /// member.
        /// </summary>
        [Display(Name = "Verificar Email")] [Description("/Account/AboutYou")] AccountGymAboutYou = 5,
        [Display(Name = "Entrar")] [Description("/Account/LoginGym")]  AccountGymLogin = 6,
        [Display(Name = "Registar")] [Description("/Account/Code")] AccountGymRegisterUser = 7,
        [Display(Name = "Criar Utente")] [Description("/Account/RegisterMember")] AccountGymCreateNewUser = 8,

        /// <summary>
        /// Members 9 to 16 are account pages without a pool or gym prefix.
        /// </summary>
        [Display(Name = "Novo Registo")] [Description("/Account/Register")]  AccountRegisterExistingUser = 9,
        [Display(Name = "Esqueci-me da senha")] [Description("/Account/ForgotPassword")] AccountForgotPassword = 10,
        /// <summary>
        /// The escaped quotes put literal double quotes inside the label string.
        /// </summary>
        [Display(Name = "Confirmar \"Esqueci-me da senha\"")] [Description("/Account/ForgotConfirmation")]  AccountForgotPasswordConfirmation = 11,
        [Display(Name = "Redefinir Senha")] [Description("/Account/ResetPassword")] AccountResetPassword = 12,
        [Display(Name = "Confirmar redefinir Senha")] [Description("/Account/ResetConfirmation")]  AccountResetPasswordConfirmation = 13,
        [Display(Name = "Alterar Senha")] [Description("/Account/ChangePassword")] AccountChangePassword = 14,
        [Display(Name = "Alterar endereço de email")] [Description("/Account/UpdateEmail")] AccountChangeEmail = 15,
        [Display(Name = "Verificar endereço de email")] [Description("/Account/LandingEmail")] AccountLandingEmail = 16,

        /// <summary>
        /// From here, values 17 to 45 cover activities, schedules, centers, tickets, shopping,
        /// payments and the user area.
        /// </summary>
        [Display(Name = "Famílias de Planos")] [Description("/Activity/Activities")] Activity = 17,
        [Display(Name = "Consultar famílias de Planos")] [Description("/Activity/ConsultActivities")]  ConsultActivity = 18,
        [Display(Name = "Planos")] [Description("/Activity/Index")]  Packages = 19,
        [Display(Name = "Consultar planos")] [Description("/Activity/ConsultPackages")]   ConsultPackages = 20,
        [Display(Name = "Horários")] [Description("/Schedule/ClassSchedule")] Schedule = 21,
        [Display(Name = "Consultar horários")] [Description("/Schedule/ConsultClassSchedule")]  ConsultSchedule = 22,
        [Display(Name = "Assinar")] [Description("/Agreement/Index")]  Agreement = 23,
        [Display(Name = "Clubes")] [Description("/Centers/Index")] Centers = 24,
        [Display(Name = "Consultar clubes")] [Description("/Centers/ConsultPackages")] ConsultCenters = 25,
        [Display(Name = "Clubes")] [Description("/Centers/IndexTickets")]  CentersTickets = 26,
        [Display(Name = "Consultar clubes")] [Description("/Centers/ConsultTickets")]  ConsultCentersTickets = 27,
        [Display(Name = "Carrinho de Compras")] [Description("/Shopping/Index")]  Shopping = 28,
        [Display(Name = "Bilhetes")] [Description("/Ticket/Index")]  Ticket = 29,
        [Display(Name = "Consultar bilhetes")] [Description("/Ticket/Consult")]  ConsultTicket = 30,
        [Display(Name = "Famílias de Bilhetes")] [Description("/Ticket/Family")]  TicketFamily = 31,
        [Display(Name = "Consultar famílias de Bilhetes")] [Description("/Ticket/ConsultFamily")] ConsultTicketFamily = 32,
        [Display(Name = "Escolher meio de pagamento")] [Description("/Payments/Index")] PaymentsIndex = 33,
        [Display(Name = "Confirmar")] [Description("/Payments/Complete")] PaymentsComplete = 34,
        [Display(Name = "Agradecer")] [Description("/Payments/ZPComplete")] PaymentsZPComplete = 35,
        /// <summary>
        /// PaymentsCheckout at 36 has the same label and the same /Payments/Index path as
        /// PaymentsIndex at 33, so only the number tells them apart.
        /// </summary>
        [Display(Name = "Escolher meio de pagamento")] [Description("/Payments/Index")]  PaymentsCheckout = 36,
        [Display(Name = "Agradecer Referência MB")] [Description("/Payments/MBComplete")] PaymentsMBComplete = 37,
        [Display(Name = "Agradecer MBWay")] [Description("/Payments/MBWayComplete")] PaymentsMBWayComplete = 38,
        [Display(Name = "Agradecer Cartão de Crédito")] [Description("/Payments/VisaComplete")] PaymentsVisaComplete = 39,
        [Display(Name = "Agradecer MPos")] [Description("/Payments/MPosComplete")] PaymentsMPosComplete = 40,
        [Display(Name = "Situação Financeira")] [Description("/User/Financial")] Financial = 41,
        [Display(Name = "Área Reservada")] [Description("/User/Index")] UserPersonalArea = 42,
        [Display(Name = "Dados Pessoais")] [Description("User/Details")] UserPersonalData = 43,
        [Display(Name = "Editar Dados Pessoais")] [Description("User/Edit")] UserPersonalDataEdit = 44,
        [Display(Name = "Carregar Cartão")] [Description("/User/FreeUse")] FreeUse = 45,
        
        [Display(Name = "Página Inicial")] [Description("/SelfServiceSA/Index")] Home = 46,
        /// <summary>
        /// Home, FullScreen and PortalHome all share the label Página Inicial. FullScreen and
        /// PortalLayout point at views under /Shared/ named like layouts rather than at controller
        /// actions.
        /// </summary>
        [Display(Name = "Página Inicial")] [Description("/Shared/_LayoutSA")] FullScreen = 47,
        [Display(Name = "Layout")] [Description("/Shared/_Layout")] PortalLayout = 48,
        [Display(Name = "Página Inicial")] [Description("/Home/Index")] PortalHome = 49,
        [Display(Name = "Meios de Pagamento")] [Description("/Special/PaymentMethods")] PaymentMethods = 50,
        [Display(Name = "Estilos")] [Description("/Special/CSSStyles")] CSSStyles = 51,
        [Display(Name = "Marcação de Aulas")] [Description("/Checkin/Index")] CheckIn = 52,
        [Display(Name = "Marcação de Aulas (Agradecimento)")] [Description("/CheckinComplete/Index")] CheckInComplete = 53,
        /// <summary>
        /// Cancel, CancelCheckIn, CancelEvaluations and MessageEmail carry a bare name in
        /// Description with no leading slash, so code that splits paths cannot assume one here.
        /// </summary>
        [Display(Name = "Cancelar inscrição")] [Description("Cancel")] Cancel = 54,
        [Display(Name = "Recolher contacto")] [Description("/Home/LandingPage")] LandingPage = 55,
        [Display(Name = "Agradecimento Recolher contacto")] [Description("/Home/LandingPageComplete")] LandingPageComplete = 56,
        [Display(Name = "Experimentar de graça")] [Description("/Home/TryMeFree")] TryMeFree = 57,
        [Display(Name = "Agradecimento Experimentar de graça")] [Description("/Home/TryMeFreeComplete")] TryMeFreeComplete = 58,
        [Display(Name = "Mapa de Aulas")] [Description("/Schedule/Schedules")]  CheckInScheduleMap = 59,
        [Display(Name = "Página genérica de erro")] [Description("/Error/HandleError")] Error = 60,
        [Display(Name = "Identificação")] [Description("/Account/Identification")] Identification = 61,
        [Display(Name = "Identificação familiar")][Description("/User/Family")] FamilyIdentify = 62,
        [Display(Name = "Registo de familiar")][Description("/Account/Family")] FamilyRegister = 63,
        [Display(Name = "Confirmar código familiar")][Description("/Account/CodeFamily")] FamilyCode = 64,
        [Display(Name = "Agradececimento familiar")][Description("/Family/Complete")] FamilyComplete = 65,
        [Display(Name = "Reserva de recintos")][Description("/Reservations/Schedules")] PrecinctReservations = 66,
        [Display(Name = "Cancelar Marcação de aulas")][Description("CancelCheckIn")] CancelCheckIn = 67,
        [Display(Name = "Cancelar Avaliação")][Description("CancelEvaluations")] CancelEvaluations = 68,
        /// <summary>
        /// With ResourceType set, DisplayAttribute.GetName treats Name as the name of a static
        /// property on External and returns that property's value. The shown text therefore comes
        /// from the resource class, not from this string.
        /// </summary>
        [Display(Name = "DeclaracaoDoConsentimentoDoCertificadoDigitalCovidDaEU",ResourceType = typeof(External))] [Description("/SA/CertificateConsents")] CertificateConsents = 69,
        [Display(Name = "Marcação de serviços")][Description("/Services/Schedules")] Services = 70,
        [Display(Name = "Notícias")][Description("/News/Index")] News = 71,
        [Display(Name = "Notícia")][Description("/News/Details")] NewsDetails = 72,
        [Display(Name = "Vouchers")][Description("/Vouchers/Index")] Vouchers = 73,
        [Display(Name = "Formulário de inscrição")][Description("/Activity/Form")] ActivityForm = 74,
        [Display(Name = "Pagamentos Recorrentes")][Description("/Activity/RecurringPayment")] RecurringPayment = 75,
        /// <summary>
        /// This is the highest value, 76, so a new page member would take 77 to keep the sequence
        /// without gaps.
        /// </summary>
        [Display(Name = "Mensagem de email")][Description("MessageEmail")] MessageEmail = 76,
    }
}
