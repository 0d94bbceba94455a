namespace ESPORT.Contracts {
    
    /// <summary>
    /// The Allowed UPDATE actions.
    /// </summary>
    public enum UserActions {
        /// <summary>
        /// Values are explicit because they travel as numbers between server and apps; renumbering
        /// breaks existing clients.
        /// </summary>
        NONE=0,
        
        AddLogin=1,

        ChangePassword = 2,

        ResetPassword = 3,

        UpdateEmail = 4,

        UpdateIndEmail = 5,

        UpdateToken = 6
    }

    /// <summary>
    /// The Static QR Codes that indicate some specific action to be performed by the user App.
    /// </summary>
    public enum QRStaticCodes {
        /// <summary>
        /// Codes read from static QR codes; None is 0, so an unset value means no action.
        /// </summary>
        None = 0,

        Portal = 1,

        ResetPassword = 2,

        Site = Portal,

        ResetPwd = ResetPassword,
    }

    /// <summary>
    /// The supported CRUD actions.
    /// </summary>
    public enum Actions {
        /// <summary>
        /// READ is 0, so an unset Actions value reads as READ.
        /// </summary>
        READ=0,
        
        CREATE=1,
        
        UPDATE=2,

        DELETE=3,

        Read = READ,

        Insert = CREATE,

        Delete = DELETE,

        List = READ,

        PreenxerCamposEPedido = 4
    }

    /// <summary>
    /// The Security Token types.
    /// </summary>
    public enum SecurityTokens {
        /// <summary>
        /// EmailConfirmation is 0 and is therefore the value of an unset token type.
        /// </summary>
        EmailConfirmation = 0,

        PasswordReset = 1,

        TwoFactor = 2,

        User = 3
    }

    /// <summary>
    /// The Types of Users that are to be searched.
    /// </summary>
    public enum AppUserSearch {
        /// <summary>
        /// Selects the search key; Id is 0, so an unset value searches by Id.
        /// </summary>
        Id = 0,

        Name = 1,
        
        Email = 2,
        
        Login = 3,
        
        Password = 4,
        
        VAT = 5,

        VatLogin = 6,
        
        CardLogin = 7,

        Code = 8,

        IndId = 9,

        Family = 10,

        IndIdOnly = 11,

        EmailOrVAT = 12,

        /// <summary>
        /// Numbers 0 to 18 are in use; add new entries after the last one.
        /// </summary>
        ExternalSource =13,

        VatForMember = 14,

        VatForRegister = 15,

        VatOrEmailForRegister = 16,

        CardForRegister = 17,

        VatForPartnerForRegister = 18
    }

    /// <summary>
    /// The types of registry of a member.
    /// </summary>
    public enum RegisterMember {
        /// <summary>
        /// None is 0, so an unset register type means no registration.
        /// </summary>
        None = 0,
        
        UpdateProspect = 1,

        UpdateInd = 2,

        UpdateData = 3,

        AnonymousUser = 4,

        NewMemberForRegister = 5,

        NewMemberForRegisterWithoutEmail = 6,

        NoMemberForPartner = 7
    }

    /// <summary>
    /// The status of the user that owns a mobile application.
    /// </summary>
    public enum UserState {
        /// <summary>
        /// State values are exchanged with apps; keep the numbers stable.
        /// </summary>
        Unidentified = 0,
        
        NotExist = 1,
        
        Registered = 2,
        
        CanRegister = 3,
        
        CannotRegister = 4,
        
        CodeSent = 5,

        CodeConfirmed =6,

        EmailUsed = 7,
        
        InvalidCode = 8,
        
        PreRegistered = 9,
        
        Anonymous = 10,

        NIF = 11,

        NIFEmlOrPhoneInvalid = 12,

        NIFWithValidEmailOrPhone = 13,

        ActiveUserWithEmail = 14,

        NIFWithVCSet = 15,

        NIFWithVCConfirmed = 16,

        NifCodeWrong = 17,

        Partner = 18
    }

    /// <summary>
    /// The type of emails that can be sent from the system to the users
    /// </summary>
    public enum UserMailTypes {
        
        /// <summary>
        /// Mail types start at 0, so an unset value means QRCode.
        /// </summary>
        QRCode = 0,

        SecurityCode = 1,

        Ticket = 2,

        NIP = 3
    }
}
