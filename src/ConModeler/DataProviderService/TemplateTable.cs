/*
 * The class exposes only a static readonly instance of itself.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class TemplateTable
    {
	    protected internal static readonly TemplateTable currentReason = new TemplateTable();
    }
}
