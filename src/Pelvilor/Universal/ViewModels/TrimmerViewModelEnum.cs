/*
 * Holds two modes, Whole and DetailConnection, for the trimmer view model.
 */
namespace Pelvilor.Universal.ViewModels
{
    public enum TrimmerViewModelEnum
    {
        Whole, DetailConnection
    }
}
