namespace PrideZa.License.Auth;

/// <summary>
/// Defines modes of embedded operation for authentication.
/// </summary>
public enum EmbeddedOperationMode
{
    /// <summary>
    /// Defines the standard embedded operation mode.
    /// </summary>
    StandaloneMode,

    /// <summary>
    /// Defines the special embedded operation mode, where signin to user's account is done using system's mechanism.
    /// </summary>
    EmbeddedMode
}
