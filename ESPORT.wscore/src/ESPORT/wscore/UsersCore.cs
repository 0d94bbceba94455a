/*
 * Passes user, identity and dashboard requests through to the business layer, with a new manager
 * created in a using block for each call. Most methods that take a string id try to parse it as a
 * Guid and pass null when it does not parse, so an empty or malformed id arrives as "no id" rather
 * than as an error. The change-email methods work as a pair: one URL-encodes and HTML-encodes a
 * token into a link, and the other HTML-decodes the token before confirming it. The dashboard
 * method gathers several reads into one object, and its check-in read depends on the result of the
 * activities read.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Microsoft.AspNet.Identity;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

using ESPORT.BLLv3.Financial;
using ESPORT.BLLv3.Messenger;
using ESPORT.BLLv3.PaymentMethods;
using ESPORT.BLLv3.Staff;
using ESPORT.BLLv3.Users;
using eCom.DataContracts;
using System.ServiceModel.Web;

namespace ESPORT.wscore
{
    public class UsersCore
    {
        /// <summary>
        /// For example, id "abc" or an empty string fails TryParse, so GetUsers receives a null id
        /// together with the request.
        /// </summary>
        public IEnumerable<User> Read(string id, GeneralInputParameters request)
        {
            Guid? indId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                indId = guid;
            }
            using (ESPORT.BLLv3.Users.Users manager = new ESPORT.BLLv3.Users.Users())
            {
                return manager.GetUsers(indId, request);
            }
        }
        
        public async Task<User> GetIndividualCustomerAsync(string id, GeneralInputParameters request)
        {
            Guid? indId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                indId = guid;
            }
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                // Awaiting inside the using block keeps the manager from being disposed until the
                // lookup task finishes; returning the task without awaiting would dispose the
                // manager while the lookup is still running.
                return await data.GetIndividualCustomerAsync(indId);
            }
        }
        
        /// <summary>
        /// Returns the manager's boolean for the parsed id, and passes null when id is not a Guid.
        /// </summary>
        public bool GetUserSDDInCourse(string id, GeneralInputParameters request)
        {
            Guid? indId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                indId = guid;
            }
            using (ESPORT.BLLv3.Users.Users manager = new ESPORT.BLLv3.Users.Users())
            {
                return manager.GetUserSDDInCourse(indId, request);
            }
        }
        
        public IEnumerable<User> GetUserVisitors(string id, GeneralInputParameters request)
        {
            Guid? indId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                indId = guid;
            }
            using (ESPORT.BLLv3.Users.Users manager = new ESPORT.BLLv3.Users.Users())
            {
                return manager.GetUserVisitors(indId, request);
            }
        }
        
        /// <summary>
        /// Parses id in the same way, then hands the whole User object to the manager and returns
        /// the User the manager gives back.
        /// </summary>
        public User SetUserVisitor(string id, User request)
        {
            Guid? indId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                indId = guid;
            }
            using (ESPORT.BLLv3.Users.Users manager = new ESPORT.BLLv3.Users.Users())
            {
                return manager.SetUserVisitor(indId, request);
            }
        }
        
        /// <summary>
        /// This synchronous form and FirstUserIdAsync below reach the same manager lookup, each
        /// through its own manager instance.
        /// </summary>
        public Guid FirstUserId()
        {
            using (ESPORT.BLLv3.Users.Users manager = new ESPORT.BLLv3.Users.Users())
            {
                return manager.FirstUserId();
            }
        }
        
        public async Task<Guid> FirstUserIdAsync()
        {
            using (ESPORT.BLLv3.Users.Users manager = new ESPORT.BLLv3.Users.Users())
            {
                return await manager.FirstUserIdAsync();
            }
        }
        
        /// <summary>
        /// Makes two calls in order on the same manager: the id from FirstUserIdAsync is the key
        /// for FirstUserAsync. The type returned is the data-model Users, not the contract User.
        /// </summary>
        public async Task<DataModel.Users> FirstUserAsync()
        {
            using (ESPORT.BLLv3.Users.Users manager = new ESPORT.BLLv3.Users.Users())
            {
                Guid id = await manager.FirstUserIdAsync();
                return await manager.FirstUserAsync(id);
            }
        }

        /// <summary>
        /// Takes no id; the request alone selects which collaborators are returned.
        /// </summary>
        public IEnumerable<User> GetCollaborators(GeneralInputParameters request)
        {
            using (ESPORT.BLLv3.Users.Users manager = new ESPORT.BLLv3.Users.Users())
            {
                return manager.GetCollaborators(request);
            }
        }

        public async Task<IdentityResult> SetPhoneNumberAsync(string indId, string userId, string phoneNumber)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.SetPhoneNumberAsync(indId, userId, phoneNumber);
            }
        }
        
        public async Task<IdentityResult> UpdatePasswordAsync(string indId, string userId, string oldPassword, string newPassword)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.UpdatePasswordAsync(indId, userId, oldPassword, newPassword);
            }
        }
        
        public async Task<bool> UpdatePasswordInfoAsync(string userId)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.UpdatePasswordInfoAsync(userId);
            }
        }

        /// <summary>
        /// Only produces the token, for newEmail alone; unlike GenerateChangeEmailTokenAsync, nothing is sent.
        /// </summary>
        public async Task<string> GenerateOnlyChangeEmailTokenAsync(string indId, string userId, string newEmail)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.GenerateChangeEmailTokenAsync(indId, userId, newEmail);
            }
        }

        public async Task<IEnumerable<string>> GenerateNewTwoFactorRecoveryCodesAsync(string indId, string userId, int number)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.GenerateNewTwoFactorRecoveryCodesAsync(indId, userId, number);
            }
        }

        /// <summary>
        /// The argument order changes here: code is the last argument of SendEmailCodeAsync even
        /// though it comes before newEmail in this signature, so swapping them would send the wrong
        /// value.
        /// </summary>
        public async Task<IdentityResult> SendChangeEmailCodeAsync(string indId, string userId, string code, string newEmail, string cultureName)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.SendEmailCodeAsync(indId, userId, newEmail, cultureName, code);
            }
        }

        public async Task<IdentityResult> GenerateChangeEmailTokenAsync(string indId, string userId, string url, string newEmail, string cultureName)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                // The token is URL-encoded and appended to url, so url must already end where the
                // token belongs, for example with "code=".
                string code = await data.GenerateChangeEmailTokenAsync(indId, userId, newEmail);
                // UrlEncode escapes token characters such as "+" and "/" to "%2b" and "%2f" so
                // they survive in a query string. HtmlEncode then escapes the whole link for HTML,
                // so an "&" already in url becomes "&amp;".
                var callbackUrl = HttpUtility.HtmlEncode(url + HttpUtility.UrlEncode(code));
                return await data.SendEmailTokenAsync(indId, userId, newEmail, cultureName, callbackUrl);

            }
        }

        public async Task<IdentityResult> ConfirmChangeEmailAsync(string indId, string userId, string newEmail, string code)
        {
            // Undoes the HTML step applied when the link was built; a code without entities passes
            // through unchanged.
            code = HttpUtility.HtmlDecode(code);
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                IdentityResult result = await data.ConfirmChangeEmailAsync(indId, userId, newEmail, code);
                // The user name is changed to newEmail only after the email change is confirmed.
                // If confirmation fails, that failure is returned and the user name stays as it
                // was. If the rename fails, its result replaces the earlier success.
                if (result.Succeeded)
                {
                    result = await data.SetUserNameAsync(indId, userId, newEmail);
                }
                return result;
            }
        }

        public async Task<IdentityResult> SetUserNameAsync(string indId, string userId, string newEmail)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.SetUserNameAsync(indId, userId, newEmail);
            }
        }

        /// <summary>
        /// Records an access for id and the given app type through the accesses manager, not the
        /// users manager.
        /// </summary>
        public async Task<bool> RegisterLoginAsync(string id, AppTypes appType)
        {
            using (ESPORT.BLLv3.Users.UserAccesses userAccess = new ESPORT.BLLv3.Users.UserAccesses())
            {
                return await userAccess.RegisterUserAccessAsync(id, appType);
            }
        }
        
        public async Task<string> GetUserJsonDataAsync(string indId, string userId)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.GetUserJsonData(indId, userId);
            }
        }
        
        public async Task<string> GetAuthenticatorKeyAsync(string indId, string userId)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.GetAuthenticatorKeyAsync(indId, userId);
            }
        }

        public async Task<int> CountRecoveryCodesAsync(string userId)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.CountRecoveryCodesAsync(userId);
            }
        }

        /// <summary>
        /// The authenticator key, reset, two-factor and validation methods each open their own
        /// manager, so nothing is shared between calls except what the manager itself stores.
        /// </summary>
        public async Task<IdentityResult> ResetAuthenticatorKeyAsync(string indId, string userId)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.ResetAuthenticatorKeyAsync(indId, userId);
            }
        }

        public async Task<IdentityResult> SetTwoFactorEnabledAsync(string indId, string userId, string provider, bool enable)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.SetTwoFactorEnabledAsync(indId, userId, provider, enable);
            }
        }
        
        public async Task<IdentityResult> UpdateSecurityStampAsync(string indId, string userId)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.UpdateSecurityStampAsync(indId, userId);
            }
        }
        
        public async Task<IdentityResult> ValidateAuthenticatorTokenAsync(string indId, string userId, string token)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.ValidateAuthenticatorTokenAsync(indId, userId, token);
            }
        }

        /// <summary>
        /// Forwards a token and phoneNumber supplied by the caller to the manager's send call; no
        /// token is generated in this class.
        /// </summary>
        public async Task<bool> SendAuthTokenAsync(string indId, string phoneNumber, string cultureName, string token)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.SendAuthTokenAsync(indId, phoneNumber, cultureName, token);
            }
        }

        public async Task<bool> AnonimizeAsync(string indId, string email, string cultureName, bool exportData = false)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.AnonimizeAsync(indId, email, cultureName, exportData);
            }
        }
        
        public async Task<string> GenerateSecurityCodeAsync(string userId)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.GenerateSecurityCodeAsync(userId);
            }
        }
        
        /// <summary>
        /// Checks a code made by GenerateSecurityCodeAsync. ttl defaults to 5 and is passed through
        /// unchanged.
        /// </summary>
        public async Task<bool> CheckSecurityCodeAsync(string userId, string code, int ttl = 5)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.CheckSecurityCodeAsync(userId, code, ttl);
            }
        }

        /// <summary>
        /// Unlike the other id-taking methods, this one receives indId already as a nullable Guid,
        /// so no parsing happens here.
        /// </summary>
        public async Task<bool> ExportDataAsync(Guid? indId, string email, string language)
        {
            using (ESPORT.BLLv3.Users.Users data = new ESPORT.BLLv3.Users.Users())
            {
                return await data.ExportDataAsync(indId, email, language);
            }
        }

        /// <summary>
        /// Builds one UserDashboard by reading each part with its own sub-parameters from
        /// userDashboardParameters. The managers are nested so that all of them stay open until the
        /// final return, and they are then disposed innermost first. An id that does not parse is
        /// passed to every read as null.
        /// </summary>
        public UserDashboard GetUserDashBoard(string id, UserDashboardParameters userDashboardParameters, ILogger Logger)
        {
            Guid? indId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                indId = guid;
            }
            UserDashboard userDashboard = new UserDashboard();
            using (ESPORT.BLLv3.Users.UserShopping shopping = new ESPORT.BLLv3.Users.UserShopping())
            {
                userDashboard.UserShoppings = shopping.GetUserShopping(indId, userDashboardParameters.UserShoppingInputParameters);
                using (ESPORT.BLLv3.Users.UserAccesses userAccess = new ESPORT.BLLv3.Users.UserAccesses())
                {
                    userDashboard.UserSubscriptions = userAccess.GetUserAccesses(indId, userDashboardParameters.UserAccessInputParameters);
                    using (ESPORT.BLLv3.Users.UserActivities userActivities = new ESPORT.BLLv3.Users.UserActivities())
                    {
                        userDashboard.UserActivities = userActivities.GetUserActivities(indId, userDashboardParameters.CommonInputParameters);
                        using (ESPORT.BLLv3.Users.UserReservations userReservations = new ESPORT.BLLv3.Users.UserReservations())
                        {
                            userDashboard.UserReservations = userReservations.GetUserReservations(indId, userDashboardParameters.CommonInputParameters);
                            using (ESPORT.BLLv3.Users.UserServices userServices = new ESPORT.BLLv3.Users.UserServices())
                            {
                                userDashboard.UserServices = userServices.GetUserServices(indId, userDashboardParameters.CommonInputParameters);
                                using (ESPORT.BLLv3.Users.UserVouchers userVouchers = new ESPORT.BLLv3.Users.UserVouchers())
                                {
                                    userDashboard.UserVoucher = userVouchers.GetUserVouchers(indId, userDashboardParameters.UserVouchersInputParameters);
                                    using (ESPORT.BLLv3.Users.UserSchedule _userSchedule = new ESPORT.BLLv3.Users.UserSchedule())
                                    {
                                        userDashboard.Schedules = _userSchedule.GetUserSchedule(indId, userDashboardParameters.GroupClassScheduleInputParameters);
                                        // The check-in center is taken from the first activity's
                                        // Tax.Center.Id, so activities must already be read at
                                        // this point. No activities, or a null anywhere in that
                                        // chain, gives a null centerId and Checkins is not set;
                                        // for example, a first activity whose Tax is null skips
                                        // check-ins entirely.
                                        string centerId = userDashboard.UserActivities?.FirstOrDefault()?.Tax?.Center?.Id;
                                        if (!string.IsNullOrWhiteSpace(centerId))
                                        {
                                            // This writes into the caller's parameter object, so
                                            // the caller sees CenterId changed after the call.
                                            // CheckinInputParameters must be non-null whenever a
                                            // center is found.
                                            userDashboardParameters.CheckinInputParameters.CenterId = centerId;
                                            using (ESPORT.BLLv3.Users.CheckinManager checkinManager = new ESPORT.BLLv3.Users.CheckinManager())
                                            {
                                                userDashboard.Checkins = checkinManager.UserCheckin_Read(indId, userDashboardParameters.CheckinInputParameters, userDashboardParameters.Conf3070, userDashboardParameters.Conf4300);
                                            }
                                        }
                                        using (FinancialManager f = new FinancialManager())
                                        {
                                            // Takes a string id; when id did not parse, indId is
                                            // null and ToString gives an empty string.
                                            userDashboard.Financial = f.GetFinancial(indId.ToString(), userDashboardParameters.FinancialInputParameters);
                                            using (ESPORT.BLLv3.PaymentMethods.RecurringPayments rp = new ESPORT.BLLv3.PaymentMethods.RecurringPayments())
                                            {
                                                // The logger goes only to the mandate read; none of
                                                // the earlier reads receive it.
                                                userDashboard.RecurringPayments = rp.GetMandate(indId, userDashboardParameters.RecurringPaymentsInputParameters, Logger);
                                                return userDashboard;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
