/*
 * Declares a single shared instance that keeps one reference for the process lifetime.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class WindowToken
    {
	    internal static readonly WindowToken currentReason = new WindowToken();
    }
}
