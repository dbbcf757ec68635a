/*
 * Contains only a static readonly instance that every caller sees as the same object.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ServerSerializer
    {
	    protected internal static readonly ServerSerializer currentReason = new ServerSerializer();
    }
}
