using System.Threading;
using System.Threading.Tasks;
namespace PrideZa.License.Auth;

/// <summary>
/// Provides operations of the embedded authentication web service.
/// </summary>
public interface IAuthenticationService
{
    /// <summary>
    /// Signs in user from interactive client.
    /// </summary>
    /// <param name="userName">User name of the user to be signed in.</param>
    /// <param name="password">Password of the user to be signed in.</param>
    /// <param name="rememberUserName">Flag indicating the user name should be remembered.</param>
    /// <param name="rememberPassword">Flag indicating the password should be remembered.</param>
    /// <param name="signInMode">Mode of sign in.</param>
    /// <param name="cancellationToken">Cancellation token assigned to the task.</param>
    /// <returns>The awaitable task.</returns>
    Task SignInAsync(string userName, string password, bool rememberUserName, bool rememberPassword, EmbeddedOperationMode signInMode, CancellationToken cancellationToken);

    /// <summary>
    /// Signs out user from interactive client.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token assigned to the task.</param>
    /// <returns>The awaitable task.</returns>
    Task SignOutAsync(CancellationToken cancellationToken);
}
