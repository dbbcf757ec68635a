/*
 * One shared instance created by the type initializer; nothing else is declared.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class ServerProvider
    {
	    protected internal static readonly ServerProvider currentReason = new ServerProvider();
    }
}
