using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.Data.User
{
    /// <summary>
    /// User is null unless the lookup succeeded.
    /// </summary>
    public class UserResponse : BaseResponse
    {

        public ESPORT.Contracts.User User { get; set; }
    }

    /// <summary>
    /// Adds its own Result flag alongside the inherited IsSuccess and Error; the three are set
    /// independently.
    /// </summary>
    public class ExternalUserLoginResponse : UserResponse
    {
        public bool Result { get; set; }
        public UserState State { get; set; }
    }
    public class UsersResponse : BaseResponse
    {
        public IEnumerable<ESPORT.Contracts.User> Users { get; set; }
    }

    public class UserVatResponse : BaseResponse
    {
        public string Email { get; set; }
        public string Phone { get; set; }
        public Guid? IndId { get; set; }
        public UserState State { get; set; }
    }

    public class UserSendCodeResponse : BaseResponse
    {
        /// <summary>
        /// ErrorCode gives a numeric reason next to ErrorMessage, and Success sits alongside the
        /// inherited IsSuccess.
        /// </summary>
        public Int16 ErrorCode { get; set; }
        public string Email { get; set; }
        public bool Success { get; set; }
    }

    public class UserResetPasswordResponse : BaseResponse
    {
        public bool Success { get; set; }

    }

    /// <summary>
    /// Not derived from BaseResponse; failures come back only through Success and the Errors array.
    /// </summary>
    public class UserRegisterResponse 
    {
        public bool Success { get; set; }
        public string[] Errors { get; set; }
        public ESPORT.Contracts.User User { get; set; }

    }
    public class UserLoginResponse : BaseResponse
    {

        /// <summary>
        /// Read Result for the sign-in outcome; the flags from BaseResponse report how the call
        /// itself went.
        /// </summary>
        public UserSignInResult Result { get; set; }
        public ESPORT.Contracts.User User { get; set; }
    }

    public class UserKeyResponse : BaseResponse
    {
        public string Token { get; set; }
    }

    public class UserUpdateResponse : BaseResponse
    {
        /// <summary>
        /// ErrorCode and Success are separate from the inherited IsSuccess and Error.
        /// </summary>
        public Int16 ErrorCode { get; set; }
        public bool Success { get; set; }
     }

    public class UserUpdateIbanResponse : BaseResponse
    {
        /// <summary>
        /// Iban carries the stored value after an update.
        /// </summary>
        public string Iban { get; set; }
        public Int16 ErrorCode { get; set; }
        public bool Success { get; set; }
     }

    public class User2FactorProvidersResponse : BaseResponse
    {
        public bool Success { get; set; }
        public string[] Providers { get; set; }

    }

    public class UserDataResponse : BaseResponse
    {
        /// <summary>
        /// Data is a string payload, such as an exported account.
        /// </summary>
        public string Data { get; set; }

    }

    public class UserAccessesResponse : BaseResponse
    {
        public UserSubscriptionsInfo Accesses { get; set; }
     }

    public class UserActivitiesResponse : BaseResponse
    {
        public IEnumerable<UserActivities> Activities { get; set; }
    }

    public class UserCardResponse : BaseResponse
    {
        public UserCard Card { get; set; }
    }

    public class UserCertificateResponse : BaseResponse
    {
        public UserCertificate Certificate { get; set; }
    }

    public class UserPhotoResponse : BaseResponse
    {
        public UserPhoto Photo { get; set; }
    }

    public class UserReservationsResponse : BaseResponse
    {
        public IEnumerable<UserReservations> Reservations { get; set; }
    }
    public class UserScheduleResponse : BaseResponse
    {
        public IEnumerable<Schedule> Schedules { get; set; }
    }

    public class UserSendMailResponse : BaseResponse
    {
        public UserSendMail Mail { get; set; }
    }

    public class UserServicesResponse : BaseResponse
    {
        public IEnumerable<UserServices> Services { get; set; }
    }

    public class UserShoppingResponse : BaseResponse
    {
        public IEnumerable<UserShopping> Carts { get; set; }
    }

    public class UserVouchersResponse : BaseResponse
    {
        public IEnumerable<UserVoucher> Vouchers { get; set; }
    }

    /// <summary>
    /// Mirrors a sign-in result as a serializable type with flags that can be set, so it can cross
    /// the wire.
    /// </summary>
    public class UserSignInResult
    {
        /// <summary>
        /// Returns a flag indication whether the sign in attempt succeeded.
        /// </summary>
        public bool Succeeded { get; set; }

        /// <summary>
        /// Returns a flag indication whether the sign in attempt failed because the user is locked out.
        /// </summary>
        public bool IsLockedOut { get; set; }

        /// <summary>
        /// Returns a flag indication whether the sign in attempt was not successful because the user
        /// cannot sign in.
        /// </summary>
        public bool IsNotAllowed { get; set; }

        /// <summary>
        /// Returns a flag indication whether the sign in attempt failed because the user requires two factor authentication.
        /// </summary>
        public bool RequiresTwoFactor { get; set; }

        /// <summary>
        /// Returns an <see cref="UserSignInResult"/> indicating a successful sign in result.
        /// </summary>
        public static UserSignInResult Success { get { return _success; } }

        /// <summary>
        /// Returns an <see cref="UserSignInResult"/> indicating a failure.
        /// </summary>
        public static UserSignInResult Failed { get { return _failed; } }

        /// <summary>
        /// Returns an <see cref="UserSignInResult"/> indicating the user is locked out.
        /// </summary>
        public static UserSignInResult LockedOut { get { return _lockedOut; } }

        /// <summary>
        /// Returns an <see cref="UserSignInResult"/> indicating the user is not allowed to sign in.
        /// </summary>
        public static UserSignInResult NotAllowed { get { return _notAllowed; } }

        /// <summary>
        /// Returns an <see cref="UserSignInResult"/> indicating a user requires two factor authentication.
        /// </summary>
        public static UserSignInResult TwoFactorRequired { get { return _twoFactorRequired; } }

        /// <summary>
        /// These shared instances have public setters, so writing to a flag on one of them changes
        /// every later caller that uses it.
        /// </summary>
        private static readonly UserSignInResult _success = new UserSignInResult { Succeeded = true };
        private static readonly UserSignInResult _failed = new UserSignInResult();
        private static readonly UserSignInResult _lockedOut = new UserSignInResult { IsLockedOut = true };
        private static readonly UserSignInResult _notAllowed = new UserSignInResult { IsNotAllowed = true };
        private static readonly UserSignInResult _twoFactorRequired = new UserSignInResult { RequiresTwoFactor = true };

        /// <summary>
        /// Converts the value of the current <see cref="UserSignInResult"/> object to its equivalent string representation.
        /// </summary>
        /// <returns>A string representation of the current <see cref="UserSignInResult"/> object.</returns>
        /// <remarks>
        /// The method returns <c>Lockedout</c> if <see cref="IsLockedOut"/> is true, otherwise <c>NotAllowed</c> if <see cref="IsNotAllowed"/> is true,
        /// otherwise <c>RequiresTwoFactor</c> if <see cref="RequiresTwoFactor"/> is true, otherwise <c>Succeeded</c> if <see cref="Succeeded"/> is true,
        /// otherwise it returns <c>Failed</c>.
        /// </remarks>
        public override string ToString()
        {
            // Order matters: lockout wins over every other flag, and Succeeded is tested last, so
            // a result with both Succeeded and RequiresTwoFactor set prints RequiresTwoFactor.
            return IsLockedOut ? "Lockedout" :
                IsNotAllowed ? "NotAllowed" :
                RequiresTwoFactor ? "RequiresTwoFactor"
                : Succeeded ? "Succeeded" : "Failed";
        }

    }


}
