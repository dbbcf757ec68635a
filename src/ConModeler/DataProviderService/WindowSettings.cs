/*
 * Only one shared instance is declared, and it is never reassigned.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class WindowSettings
    {
	    internal static readonly WindowSettings currentReason = new WindowSettings();
    }
}
