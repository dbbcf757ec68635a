using PrideZa.License.Tools;

namespace PrideZa.License.Auth
{
    /// <summary>
    /// The sign-in service's access token.
    /// </summary>
    public class AccessToken : JwtTokenBase
    {
        public AccessToken(string plainTextValue) : base(plainTextValue)
        {
        }

        protected override string GetTokenAnonymizedValue() => this.GetAnonymizedValue();
    }
}
