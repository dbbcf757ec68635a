/*
 * Supplies authenticated user details as one AuthenticatedUserInformation object from a
 * parameterless call.
 */
namespace PrideZa.License.Abstractions;

public interface IAuthenticationInformationProvider
{
    AuthenticatedUserInformation GetAuthenticatedUserInformation();
}
