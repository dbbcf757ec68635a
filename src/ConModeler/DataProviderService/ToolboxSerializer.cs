/*
 * Exposes only a static readonly instance that is the same for every caller.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ToolboxSerializer
    {
	    internal static readonly ToolboxSerializer currentReason = new ToolboxSerializer();
    }
}
