/*
 * Parses a JWT string once at construction and exposes its standard fields and named payload
 * claims. The anonymized form comes from the shared extension in Tools.cs.
 */
using System.IdentityModel.Tokens.Jwt;
using System;
using System.Linq;

namespace PrideZa.License.Tools
{
	public abstract class JwtTokenBase : IAnonymizableToken
	{
		private readonly JwtSecurityToken _token;
		private static readonly Diagnostics.IIdeaLogger _logger = Diagnostics.IdeaLogger.GetSpecificLogger(
			"PrideZa.License.JWT",
			Diagnostics.LoggerCreationOptions.PerCall);

		private JwtTokenBase() { }

		public JwtTokenBase(string plainTextValue)
		{
			JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
			// ReadJwtToken only decodes the compact form and checks no signature or lifetime.
			// Malformed input makes the constructor throw.
			_token = handler.ReadJwtToken(plainTextValue);
		}

		protected abstract string GetTokenAnonymizedValue();
		public string PlainTextValue => _token.RawData;

		public string AnonymizedValue => this.GetAnonymizedValue();

		public DateTime IssuedAt => _token.IssuedAt;

        public DateTime ValidFrom => _token.ValidFrom;

        public DateTime ValidTo => _token.ValidTo;

        public string Id => _token.Id;

        public string UserAccountId => _token.Payload.Sub;

        public string LicenseId => GetRequestedJwtPayloadValue("licenseid");

		protected string GetRequestedJwtPayloadValue(string valueId)
		{
			// Claim types must match exactly, case included. If a claim appears more than once,
			// the first wins, and a missing claim throws InvalidTokenException asking for the
			// token to be disposed.
			var searchedPayload = _token.Payload.Claims.Where(claim => string.Equals(claim.Type, valueId)).FirstOrDefault() ?? throw new InvalidTokenException($"Not payload information with Id = {valueId} found in Token", InvalidTokenRecoveryType.DisposeToken, this);
			return searchedPayload.Value;
		}
    }
}
