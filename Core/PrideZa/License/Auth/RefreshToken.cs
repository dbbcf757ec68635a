using PrideZa.License.Tools;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// The sign-in service's refresh token.
    /// </summary>
    public class RefreshToken : JwtTokenBase
    {
        public RefreshToken(string plainTextValue) : base(plainTextValue)
        {
        }

        protected override string GetTokenAnonymizedValue() => this.GetAnonymizedValue();
    }
}
