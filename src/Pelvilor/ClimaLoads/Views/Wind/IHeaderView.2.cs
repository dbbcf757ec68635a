/*
 * Declares a wind header view contract with a single hide operation.
 */
namespace Pelvilor.ClimaLoads.Views.Wind
{
    public interface IHeaderView
    {
        void HideHeader();
    }
}
