/*
 * Declares only one static readonly instance, which keeps the same reference for the whole
 * process.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class SelectionOptions
    {
	    internal static readonly SelectionOptions currentReason = new SelectionOptions();
    }
}
