using PrideZa.License.Abstractions;
namespace PrideZa.License.Auth;

/// <summary>
/// Provider of the <see cref="AuthenticatedUserInformation"/>.
/// </summary>
public interface IAuthenticationInformationProvider
{
    /// <summary>
    /// Provider of the <see cref="AuthenticatedUserInformation"/>.
    /// </summary>
    /// <returns>Instance of <see cref="AuthenticatedUserInformation"/>.</returns>
    AuthenticatedUserInformation GetAuthenticatedUserInformation();

    /// <summary>
    /// Reads the signed-in user when the licence client starts.
    /// </summary>
    void Initialize();
}
