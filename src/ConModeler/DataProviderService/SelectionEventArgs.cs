/*
 * Holds one shared instance, created at type initialization; the class has no other members.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class SelectionEventArgs
    {
	    protected internal static readonly SelectionEventArgs currentReason = new SelectionEventArgs();
    }
}
