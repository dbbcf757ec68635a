/*
 * Declares one operation for objects that can refresh themselves.
 */
namespace SyneLin.WsBasicTypes.Common
{
    public interface IRefreshable
    {
        void Refresh();
    }
}
