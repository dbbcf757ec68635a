/*
 * Gives a control access to its module view model.
 */
namespace Pelvilor.Common
{
    public interface IControl
    {
        IModuleViewModel ViewModel { get; }
    }
}
