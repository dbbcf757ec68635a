/*
 * Lets an object report whether it is empty and reset itself to empty.
 */
namespace SyneLin.WsLib
{
    public interface IEmpty
    {
        bool IsEmpty();
        void SetEmpty();
    }
}
