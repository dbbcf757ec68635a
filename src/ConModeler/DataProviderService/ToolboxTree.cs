/*
 * Two separate shared instances, so a reference comparison tells currentReason apart from cancel.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ToolboxTree
    {
	    protected internal static readonly ToolboxTree currentReason = new ToolboxTree();
	    internal static readonly ToolboxTree cancel = new ToolboxTree();
    }
}
