using System.Windows;

namespace App
{
    /// <summary>
    /// The module window over ModuleViewModel: the modules the licence makes available, saved or
    /// signed out of; the view model closes it.
    /// </summary>
    internal partial class ModuleWindow : Window
    {
        public ModuleWindow()
        {
            InitializeComponent();
        }
    }
}
