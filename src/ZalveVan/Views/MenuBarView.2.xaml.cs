/*
 * Binds the standard Close command so that invoking it within this menu bar closes the window
 * hosting the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZalveVan.Views
{
    public partial class MenuBarView : UserControl
    {
        public MenuBarView()
        {
            InitializeComponent();
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, OnCloseWindow));
        }

        private void OnCloseWindow(object target, ExecutedRoutedEventArgs e) => SystemCommands.CloseWindow(Window.GetWindow(this));
    }
}
