/*
 * User operation requests: most derive from UserRequest and add members for one operation, such as
 * send token, VAT, codes, account deletion, registration, photo, two-factor, phone, password,
 * email and IBAN. The rest cover accesses, cards, certificates, schedules, mail, shopping and
 * vouchers. Login and external login stand alone.
 */
using ESPORT.Contracts;
using System;
using Shared.Utils.Interfaces;
namespace ESPORT.Data.User
{
    /// <summary>
    /// The base for most requests below. It identifies the user by Id, UserId, Email or Username,
    /// all strings, and carries GeneralInputParameters.
    /// </summary>
    public class UserRequest
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string Email { get; set; }
        public string Username { get; set; }
        public GeneralInputParameters Parameters { get; set; }


    }

    public class UserSendTokenRequest : UserRequest
    {
        public string Provider { get; set; }
    }

    public class UserVatRequest : UserRequest
    {
        public Guid? IndId { get; set; }
        public string TwoLetterCountryCode { get; set; }
        public string VatNumber { get; set; }
        public string Code { get; set; }
        public int Step { get; set; }
    }

    public class UserSendCodeRequest : UserRequest
    {
        public string Code { get; set; }
        public int Step { get; set; }
    }

    public class UserDeleteAccountRequest : UserRequest
    {
        public bool ExportData { get; set; }
    }
    public class UserRegisterRequest : UserRequest
    {
        public Guid? IndId { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
    } 
    
    /// <summary>
    /// Does not derive from UserRequest. It carries username, password, token, provider and general
    /// parameters on its own.
    /// </summary>
    public class UserLoginRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Provider { get; set; }
        public GeneralInputParameters Parameters { get; set; }
    }


    /// <summary>
    /// Does not derive from UserRequest. It carries the email, names, picture and provider id
    /// reported by an external provider.
    /// </summary>
    public class ExternalUserLoginRequest
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Provider { get; set; }
        public string UserPicture { get; set; }
        public string ProviderId { get; set; }
        public GeneralInputParameters Parameters { get; set; }
    }

    /// <summary>
    /// Adds the caller's ILogger to the inherited identifiers.
    /// </summary>
    public class UsersRequest : UserRequest
    {
        public ILogger Logger { get; set; }

    }


    public class UserPhotoRequest : UserRequest

    {
        public string PhotoId { get; set; }
        /// <summary>
        /// This Parameters hides the inherited GeneralInputParameters property. Code that holds the
        /// object as UserRequest reads the base property, which is a separate value from this one.
        /// </summary>
        public UserPhotoInputParameters Parameters { get; set; }


    }

    public class User2FactorRequest : UserRequest
    {
        public bool Enable { get; set; }
        public string Token { get; set; }
        public string Provider { get; set; }
    }
    public class UserPhoneRequest : UserRequest
    {
        public string PhoneNumber { get; set; }
    }
    public class UserPasswordRequest : UserRequest
    {
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }

    public class UserResetPasswordRequest : UserRequest
    {
        public string NewPassword { get; set; }
        public string Code { get; set; }

    }

    public class UserEmailRequest : UserRequest
    {
        public Int16 TokenType { get; set; }
        public string Code { get; set; }
        public string Url { get; set; }

    }

    public class UserUpdateEmailRequest : UserRequest
    {
        public Int16 TokenType { get; set; }
        public string NewEmail { get; set; }
        public string Code { get; set; }

    }
    public class UserUpdateIbanRequest : UserRequest
    {
        /// <summary>
        /// This also hides the inherited Parameters, here with IBAN parameters.
        /// </summary>
        public IBANInputParameters Parameters { get; set; }
    }

    public class UserAccessesRequest : UserRequest
    {
        /// <summary>
        /// This hides the inherited Parameters, as in the photo request.
        /// </summary>
        public UserAccessInputParameters Parameters { get; set; }
    }

    public class UserCardRequest : UserRequest
    {
        /// <summary>
        /// This hides the inherited Parameters with card parameters.
        /// </summary>
        public UserCardInputParameters Parameters { get; set; }
    }

    public class UserCertificateRequest : UserRequest
    {
        /// <summary>
        /// This hides the inherited Parameters with certificate parameters.
        /// </summary>
        public UserCertificateInputParameters Parameters { get; set; }
    }
    public class UserScheduleRequest : UserRequest
    {
        /// <summary>
        /// This hides the inherited Parameters, here reusing the group class schedule parameters.
        /// </summary>
        public GroupClassScheduleInputParameters Parameters { get; set; }
    }

    public class UserSendMailRequest : UserRequest
    {
        /// <summary>
        /// This hides the inherited Parameters with send-mail parameters.
        /// </summary>
        public UserSendMailInputParameters Parameters { get; set; }
    }

    public class UserShoppingRequest : UserRequest
    {
        /// <summary>
        /// This hides the inherited Parameters with shopping parameters.
        /// </summary>
        public UserShoppingInputParameters Parameters { get; set; }
    }

    public class UserVouchersRequest : UserRequest
    {
        /// <summary>
        /// This hides the inherited Parameters with voucher parameters.
        /// </summary>
        public UserVouchersInputParameters Parameters { get; set; }
    }
}
