/*
 * Token shapes: a token with its expiry kept as a string, a request with username, password and
 * shared key, and a response pairing the token with a result flag. This response does not derive
 * from BaseResponse.
 */
using System;

namespace ESPORT.Data.Token
{
    public class UserToken
    {
        public string Token { get; set; }
        public string ExpiresOn { get; set; }



    }
    public class UserTokenRequest
    {

        public string Username { get; set; }
        public string Password { get; set; }
        public string SharedKey { get; set; }
    }
    public class UserTokenResponse
    {
        public UserToken Token { get; set; }
        public Boolean Result { get; set; }
    }
}
