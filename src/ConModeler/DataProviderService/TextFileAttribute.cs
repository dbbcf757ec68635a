/*
 * A single shared instance is the sole member of this sealed type.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class TextFileAttribute
    {
	    protected internal static readonly TextFileAttribute currentReason = new TextFileAttribute();
    }
}
