/*
 * A sealed type whose only member is one shared instance that is never replaced.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ServerCollection
    {
	    internal static readonly ServerCollection currentReason = new ServerCollection();
    }
}
