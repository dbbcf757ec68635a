/*
 * A memberless sealed type apart from its one shared readonly instance.
 */
namespace ConModeler.DataProviderService
{
	internal sealed class SymbolDictionary
    {
	    internal static readonly SymbolDictionary currentReason = new SymbolDictionary();
    }
}
