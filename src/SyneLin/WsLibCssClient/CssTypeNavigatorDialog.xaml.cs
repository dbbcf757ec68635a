/*
 * Code-behind for a modal dialog that builds its view model from a filter and design code before
 * loading its markup, then disposes that view model when the window closes.
 */
using SyneLin.Controls;
using System;
using System.Windows;

namespace SyneLin.WsLibCssClient
{
    /// <summary>
    /// Interaction logic for CssTypeNavigatorDialog.xaml
    /// </summary>
    public partial class CssTypeNavigatorDialog : ModalDialogWindow
    {
        public CssTypeNavigatorDialog(CssTypeFilter filter, SyneLin.WsLibCssService.CodeType designCode, Action<Guid, SyneLin.WsLibCssService.CssMprlData> onResult)
        {
            // The view model is assigned before InitializeComponent so bindings resolve against it
            // on load; the lambda forwards each result to onResult, skipping a null callback.
            DataContext = new CssTypeNavigatorVM(filter.MaterialFilter, filter.OnlySimpleCss, filter.CompositeCss, filter.DRDesignCss, designCode, (id, el) => { onResult?.Invoke(id, el); });
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e) => DialogResult = false;

        /// <summary>
        /// The as-cast makes this a no-op unless the view model implements IDisposable.
        /// </summary>
        private void ChildWindow_Closed(object sender, EventArgs e)
        {
            (DataContext as IDisposable)?.Dispose();
        }
    }
}
