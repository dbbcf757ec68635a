/*
 * Carries username, account id and license id as settable strings, returned by
 * IAuthenticationInformationProvider.
 */
namespace PrideZa.License.Abstractions;

public class AuthenticatedUserInformation
{
    public string Username { get; set; }

    public string UserAccountId { get; set; }

    public string LicenseId { get; set; }
}
