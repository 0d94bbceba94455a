using ESPORT.Contracts;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.IdentityModel.Tokens.Jwt;


namespace ESPORT.BLLv3.Authentication
{
    public class Auth
    {
        /// <summary>
        /// The email goes in the "typ" claim, which ValidateToken later returns as the caller's
        /// identity.
        /// </summary>
        public string GenerateToken(User user, string key, string issuer, string audience)
        {
            DateTime now = DateTime.Now;

            // The key string is used as UTF-8 bytes; ValidateToken must receive the same string to
            // verify the signature.
            SigningCredentials signingCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(key)), SecurityAlgorithms.HmacSha256);

            Claim[] claims = new[] {
                                new Claim("typ", user.Email),

                                // JWT ID: Specifies the identifier of the JWT token.
                                new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()),

                                // https://tools.ietf.org/html/rfc7519#section-4.1.6
                                // https://tools.ietf.org/html/draft-ietf-oauth-json-web-token-19#section-2.2.4
                                new Claim(JwtRegisteredClaimNames.Iat, now.ToString(), ClaimValueTypes.Integer64),

                                //user name surenames
                                new Claim("name", user.Name),

                                //user id
                                new Claim("sid", user.Id.ToString()),
                    };

            // Expiry is set four minutes after now, and ValidateToken checks it with zero clock
            // skew.
            JwtSecurityToken jwtSecurityToken =
                new JwtSecurityToken(issuer, audience, claims, null, now.AddMinutes(4), signingCredentials);

            return new JwtSecurityTokenHandler().WriteToken(jwtSecurityToken);
        }

        /// <summary>
        /// Returns the "typ" claim of a valid token, or an empty string for unreadable, invalid or
        /// expired tokens or ones without that claim.
        /// </summary>
        public string ValidateToken(string token, string secret, string issuer, string audience)
        {
            var secretKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(secret));
            SigningCredentials signingCredentials = new SigningCredentials(secretKey, SecurityAlgorithms.HmacSha256);
            ClaimsPrincipal claimsPrincipal;
            JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();

            // Issuer, audience, signature and a required expiry are all checked, with no tolerance
            // for clock difference.
            TokenValidationParameters validationParameters = new TokenValidationParameters
            {
                ClockSkew = TimeSpan.FromSeconds(0), // default is 300 seconds
                ValidIssuer = issuer, // indicates the Issuer to validate
                ValidAudience = audience, // indicates the Audience to validate
                IssuerSigningKey = secretKey,
                ValidateIssuerSigningKey = true, // Indicates whether the signing key must be validated when the token is validated
                ValidateAudience = true, // Indicates whether the audience must be validated when the token is validated
                ValidateLifetime = true, // Indicates whether the lifetime must be validated when the token is validated
                RequireExpirationTime = true // Gets or sets a boolean to control if a token without "exp" claims will be considered valid.
            };


            if (tokenHandler.CanReadToken(token))
            {
                // Any validation failure is swallowed so callers only see the empty-string result.
                try
                {
                    claimsPrincipal = tokenHandler.ValidateToken(token, validationParameters, out SecurityToken securityToken);

                    if (claimsPrincipal.HasClaim((Claim c) => c.Type == "typ"))
                    {
                        return claimsPrincipal.Claims.Where((Claim c) => c.Type == "typ").First().Value;
                    }

                }
                catch (Exception)
                {
                }
            }
            return string.Empty;

        }


    }
}
