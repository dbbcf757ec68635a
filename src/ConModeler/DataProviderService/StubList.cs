/*
 * Holds a single readonly instance, and the class defines no behaviour.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class StubList
    {
	    protected internal static readonly StubList currentReason = new StubList();
    }
}
