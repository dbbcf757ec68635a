/*
 * One static readonly instance, created once, is all this type declares.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class StubLoader
    {
	    protected internal static readonly StubLoader currentReason = new StubLoader();
    }
}
