/*
 * Receives events sent to a tab as untyped objects.
 */
namespace Pelvilor.Common.Tabs
{
    public interface ITabEventHandler
    {
        void OnEvent(object arg);
    }
}
