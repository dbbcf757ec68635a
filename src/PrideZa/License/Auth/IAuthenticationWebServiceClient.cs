/*
 * Declares the web service calls for the sign-in flow: signing in with user name and password,
 * signing out with a refresh token, and renewing tokens.
 */
#pragma warning disable
using System.Threading.Tasks;
using System.Threading;
namespace PrideZa.License.Auth;

public interface IAuthenticationWebServiceClient
{
	/// <summary>
	/// Returns the refresh token and the access token together as a pair.
	/// </summary>
	Task<(RefreshToken RefreshToken, AccessToken AccessToken)> SignInAsync(string username, string password, CancellationToken cancellationToken);

	Task SignOutAsync(RefreshToken refreshToken, CancellationToken cancellationToken);

	Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RenewTokensAsync(RefreshToken refreshToken, CancellationToken cancellationToken);
}
