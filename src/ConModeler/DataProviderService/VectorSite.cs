/*
 * Declares one static readonly instance, and no other fields or methods.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class VectorSite
    {
	    protected internal static readonly VectorSite currentReason = new VectorSite();
    }
}
