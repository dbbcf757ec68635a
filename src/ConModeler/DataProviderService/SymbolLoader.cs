/*
 * Holds one shared instance, assigned in the type initializer and never changed.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class SymbolLoader
    {
	    protected internal static readonly SymbolLoader currentReason = new SymbolLoader();
    }
}
