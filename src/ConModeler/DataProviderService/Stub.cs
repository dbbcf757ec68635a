/*
 * A sealed type whose whole content is one shared static instance.
 */
namespace ConModeler.DataProviderService
{
	internal sealed class Stub
    {
	    internal static readonly Stub currentReason = new Stub();
    }
}
