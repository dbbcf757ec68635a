/*
 * Builds a Search-type tag whose name holds the full-text search query.
 */
namespace PrideZa.SupportCenterConnector
{
	public class SupportCenterSearchTag : SupportCenterTag
	{
		public SupportCenterSearchTag(string fullTextSearchQuery) : base(fullTextSearchQuery, SupportCenterTagType.Search)
		{
		}
	}
}
