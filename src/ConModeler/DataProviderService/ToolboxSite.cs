/*
 * A sealed type whose only content is one fixed shared instance.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ToolboxSite
    {
	    internal static readonly ToolboxSite currentReason = new ToolboxSite();
    }
}
