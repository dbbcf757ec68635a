/*
 * Holds a single readonly instance; the class has no other members.
 */
namespace ConModeler.DataProviderService
{
    internal sealed class WindowAttribute
    {
	    internal static readonly WindowAttribute currentReason = new WindowAttribute();
    }
}
