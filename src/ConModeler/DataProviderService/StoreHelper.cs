/*
 * Holds one shared instance, created once and never reassigned.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class StoreHelper
    {
	    internal static readonly StoreHelper currentReason = new StoreHelper();
    }
}
