/*
 * Declares a single readonly instance, and the class has no behaviour.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ToolboxFactory
    {
	    internal static readonly ToolboxFactory currentReason = new ToolboxFactory();
    }
}
