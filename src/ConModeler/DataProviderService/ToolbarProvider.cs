/*
 * The only member is one static readonly instance of the class.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ToolbarProvider
    {
	    internal static readonly ToolbarProvider currentReason = new ToolbarProvider();
    }
}
