/*
 * Lets a view model fill in its page context once created.
 */
namespace Pelvilor.Common.Tabs
{
    public interface ITabPageViewModel
    {
        void OnTabPageCreated(ITabPageContext ctx);
    }
}
