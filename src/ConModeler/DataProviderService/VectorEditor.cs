/*
 * The class's sole member is a single shared static instance.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class VectorEditor
    {
	    internal static readonly VectorEditor currentReason = new VectorEditor();
    }
}
