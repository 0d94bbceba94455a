/*
 * General user payload: ids, name, email, current and new password, a token, loose single and list
 * values, a result and a bool flag, errors, a count, the shared app user, claims, roles and a
 * messenger message.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.Data.User
{
    public class UserModel
    {
        public String Id { get; set; }
        public String UserId { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
        public string Token { get; set; }
        public String Value { get; set; }
        public Boolean Result { get; set; }
        public Boolean BoolValue { get; set; }
        public IEnumerable<string> Values { get; set; }
        public IEnumerable<string> Errors { get; set; }

        public int Count { get; set; }

        public ESPORT.Contracts.AppUserShared AppUser { get; set; }

        /// <summary>
        /// Uses System.Security.Claims.Claim fully qualified because the using directives above do
        /// not import that namespace.
        /// </summary>
        public IList<System.Security.Claims.Claim> Claims { get; set; }
        public IList<string> Roles { get; set; }

        public Messenger.Message Message { get; set; }
    }
}
