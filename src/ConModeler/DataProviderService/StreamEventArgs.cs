/*
 * Declares only a static readonly instance; the type carries no data of its own.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class StreamEventArgs
    {
	    internal static readonly StreamEventArgs currentReason = new StreamEventArgs();
    }
}
