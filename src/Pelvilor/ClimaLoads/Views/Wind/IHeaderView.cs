/*
 * Declares a view whose header can be hidden by a single call.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    public interface IHeaderView
    {
        void HideHeader();
    }
}
