/*
 * A memberless sealed type that exposes one fixed, shared instance.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ServerTree
    {
	    internal static readonly ServerTree currentReason = new ServerTree();
    }
}
