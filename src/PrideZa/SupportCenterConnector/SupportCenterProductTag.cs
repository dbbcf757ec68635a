/*
 * Builds a tag with the ProductFilter type and the given product name.
 */
namespace PrideZa.SupportCenterConnector
{
	public class SupportCenterProductTag : SupportCenterTag
	{
		public SupportCenterProductTag(string productName) : base(productName, SupportCenterTagType.ProductFilter)
		{
		}
	}
}
