/*
 * A sealed type that exposes one shared instance fixed at initialization.
 */
namespace ConModeler.DataProviderService
{
	internal sealed class ViewInfo
	{
	    protected internal static readonly ViewInfo currentReason = new ViewInfo();
	}
}
