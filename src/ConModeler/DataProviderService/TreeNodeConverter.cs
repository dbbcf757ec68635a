/*
 * Holds one readonly instance created once; the type declares nothing else.
 */
namespace ConModeler.DataProviderService
{
	internal sealed class TreeNodeConverter
	{
		protected internal static readonly TreeNodeConverter currentReason = new TreeNodeConverter();
	}
}
