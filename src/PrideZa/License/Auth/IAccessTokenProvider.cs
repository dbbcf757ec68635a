using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.License.Auth;

/// <summary>
/// Provider of authentication tokens.
/// </summary>
public interface IAccessTokenProvider
{
    /// <summary>
    /// Provide client with access token.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for the method.</param>
    /// <returns>Authentication token.</returns>
    Task<AccessToken> GetAccessTokenAsync(CancellationToken cancellationToken);


    /// <summary>
    /// Provide client with access token.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token for the method.</param>
    /// <returns>Authentication token.</returns>
    Task<AccessToken> RegenerateAccessTokenAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Immediately clear the currently cached access token.
    /// The next call for the access token forces the federated authentication over the web authentication service.
    /// </summary>
    void ClearCachedAccessToken();
}
