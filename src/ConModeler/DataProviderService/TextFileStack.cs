/*
 * Declares one readonly instance and has no other state or methods.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class TextFileStack
    {
	    protected internal static readonly TextFileStack currentReason = new TextFileStack();
    }
}
