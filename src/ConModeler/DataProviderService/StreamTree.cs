/*
 * Exposes one readonly instance; the class has no other fields or methods.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class StreamTree
    {
	    internal static readonly StreamTree currentReason = new StreamTree();
    }
}
