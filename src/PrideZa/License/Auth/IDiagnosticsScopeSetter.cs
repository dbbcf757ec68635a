using PrideZa.License.Abstractions;
namespace PrideZa.License.Auth;

/// <summary>
/// Setter of the diagnostics scope.
/// </summary>
public interface IDiagnosticsScopeSetter
{
    /// <summary>
    /// Set the diagnostics scope.
    /// </summary>
    /// <param name="authenticatedUserInformation">The <see cref="AuthenticatedUserInformation"/>.</param>
    void SetGlobalIdeaDiagnosticsScopeTags(AuthenticatedUserInformation authenticatedUserInformation);
}
