/*
 * A sealed type whose whole surface is one static readonly instance.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class WindowSite
    {
	    protected internal static readonly WindowSite currentReason = new WindowSite();
    }
}
