/*
 * Checks that a seat token's JWT signature matches an RSA public key read from a PEM resource
 * string. The constructor parses the PEM with BouncyCastle, converts it to .NET RSAParameters and
 * keeps it as an RsaSecurityKey. EnsureSeatTokenIsTrusted validates the signature with that key
 * and skips issuer, audience and lifetime checks. Any validation failure is rethrown as
 * InvalidTokenException with recovery type DisposeToken.
 */
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Security.Cryptography;

namespace Licensing
{
    #region Using Directives

    using global::Org.BouncyCastle.Crypto.Parameters;
    using global::Org.BouncyCastle.OpenSsl;
    using global::Org.BouncyCastle.Security;

    #endregion

    internal class RsaJwtSignatureChecker : IJwtSignatureChecker
    {
        #region Fields

        private readonly SecurityKey signingKey;

        private static readonly String publicKeyPem = ResourceStrings.GetString(0xD98);

        #endregion

        #region Constructors

        public RsaJwtSignatureChecker()
        {
            var keyReader = new StringReader(publicKeyPem);
            try
            {
                // Convert BC key to RSA
                var pemReader = new PemReader(keyReader);
                // The cast requires the PEM to hold an RSA public key. Any other PEM content makes
                // the cast, and with it the constructor, throw.
                var publicKey = (RsaKeyParameters)pemReader.ReadObject();
                var rsaKeyInfo = DotNetUtilities.ToRSAParameters(publicKey);

                this.signingKey = new RsaSecurityKey(rsaKeyInfo);
            }
            finally
            {
                if (keyReader != null)
                {
                    keyReader.Dispose();
                }
            }
        }

        #endregion

        #region Methods

        public void EnsureSeatTokenIsTrusted(SeatToken seatToken)
        {
            // Check JWT signature to see if the token has been copied from our trusted server and if it isn't broken.
            var validParameters = new TokenValidationParameters();
            validParameters.IssuerSigningKey = signingKey;
            validParameters.ValidateIssuer = false;
            validParameters.ValidateAudience = false;
            // With lifetime checks off, an expired token still passes here as long as its
            // signature and format are valid.
            validParameters.ValidateLifetime = false;

            var handler = new JwtSecurityTokenHandler();
            var tokenKey = seatToken.Token;
            try
            {
                handler.ValidateToken(tokenKey, validParameters, out _);
            }
            catch (Exception ex)
            {
                // Every failure, including a malformed or null token string, is wrapped. The
                // original exception becomes the inner exception, and passing seatToken puts its
                // Id into the exception's Data.
                throw new InvalidTokenException(
                    ErrorMessageBuilder.Build(ex),
                    InvalidTokenRecoveryType.DisposeToken,
                    seatToken,
                    ex
                );
            }
        }

        #endregion
    }
}
