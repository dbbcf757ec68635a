/*
 * A sealed type that exposes one shared, never-replaced instance.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ToolboxDesigner
    {
	    internal static readonly ToolboxDesigner currentReason = new ToolboxDesigner();
    }
}
