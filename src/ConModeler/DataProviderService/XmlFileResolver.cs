/*
 * Exposes one readonly instance of itself and defines nothing else.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class XmlFileResolver
    {
	    protected internal static readonly XmlFileResolver currentReason = new XmlFileResolver();
    }
}
