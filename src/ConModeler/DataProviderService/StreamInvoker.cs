/*
 * A single shared instance, fixed at type initialization, is the only member.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class StreamInvoker
    {
	    internal static readonly StreamInvoker currentReason = new StreamInvoker();
    }
}
