/*
 * Builds a Specific-type tag that carries both a name and its own URL in SpecificUrl.
 */
namespace PrideZa.SupportCenterConnector
{
	public class SupportCenterSpecificTag : SupportCenterTag
	{

		public SupportCenterSpecificTag(string tagName, string specificUrl) : base(tagName, SupportCenterTagType.Specific, specificUrl)
		{
		}
	}
}
