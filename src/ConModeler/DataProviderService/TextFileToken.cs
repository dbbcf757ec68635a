/*
 * Holds a single shared instance that is fixed once the type initializes.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class TextFileToken
    {
	    internal static readonly TextFileToken currentReason = new TextFileToken();
    }
}
