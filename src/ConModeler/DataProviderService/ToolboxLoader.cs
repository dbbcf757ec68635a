/*
 * One shared instance created at type initialization is all this type holds.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ToolboxLoader
    {
	    protected internal static readonly ToolboxLoader currentReason = new ToolboxLoader();
    }
}
