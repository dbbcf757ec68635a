/*
 * Declares a single shared instance that keeps the same reference for the process lifetime.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class StubSerializer
    {
	    internal static readonly StubSerializer currentReason = new StubSerializer();
    }
}
