/*
 * Builds a tag with the Label type and the given product name.
 */
namespace PrideZa.SupportCenterConnector
{
	public class SupportCenterLabelTag : SupportCenterTag
	{
		public SupportCenterLabelTag(string productName) : base(productName, SupportCenterTagType.Label)
		{
		}
	}
}
