/*
 * Exposes a single readonly instance; no fields, methods or behaviour beyond that reference.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ServerEventArgs
    {
	    protected internal static readonly ServerEventArgs currentReason = new ServerEventArgs();
    }
}
