using PrideZa.Common.Tools;
namespace PrideZa.License.Auth;

/// <summary>
/// Storage of the authentication sub system.
/// </summary>
public interface IAuthenticationStorage
{
    /// <summary>
    /// Load currently stored authenticated user status.
    /// </summary>
    /// <returns>Instance of <see cref="AuthenticatedUserStatus"/>.</returns>
    AuthenticatedUserStatus LoadAuthenticatedUserStatus();

    /// <summary>
    /// Store indicated authenticated user status.
    /// </summary>
    /// <param name="authenticatedUserStatus">User status to store.</param>
    void SaveAuthenticatedUserStatus(AuthenticatedUserStatus authenticatedUserStatus);

    /// <summary>
    /// Load the stored <see cref="WindowsCredentialManagerUserCredentials"/>.
    /// </summary>
    /// <returns>Instance of <see cref="WindowsCredentialManagerUserCredentials"/>.</returns>
    WindowsCredentialManagerUserCredentials LoadStoredUserCredentials();

    /// <summary>
    /// Store the <see cref="WindowsCredentialManagerUserCredentials"/>.
    /// </summary>
    /// <param name="storedUserCredentials">The <see cref="WindowsCredentialManagerUserCredentials"/> to store.</param>
    void SaveStoredUserCredentials(WindowsCredentialManagerUserCredentials storedUserCredentials);
}
