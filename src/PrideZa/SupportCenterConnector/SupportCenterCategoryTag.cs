/*
 * Builds a tag with the Category type and the given product name.
 */
namespace PrideZa.SupportCenterConnector
{
	public class SupportCenterCategoryTag : SupportCenterTag
	{
		public SupportCenterCategoryTag(string productName) : base(productName, SupportCenterTagType.Category)
		{
		}
	}
}
