/*
 * Holds two modes, Whole and DetailConnection, for the facade view model.
 */
namespace Pelvilor.Universal.ViewModels
{
    public enum FacadeViewModelEnum
    {
        Whole, DetailConnection
    }
}
