/*
 * Code-behind for a user control whose layout and behavior come from its XAML; the constructor
 * only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;


namespace SyneLin.MprlEditor.View.Commands
{
    /// <summary>
    /// Interaction logic for AddMprlElementDataToUserDBCmdView.xaml
    /// </summary>
    public partial class AddMprlElementDataToUserDBCmdView : UserControl
    {
        public AddMprlElementDataToUserDBCmdView()
        {
            InitializeComponent();
        }

    }
}
