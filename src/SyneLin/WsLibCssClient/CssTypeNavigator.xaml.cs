/*
 * Code-behind for a user control whose constructor only loads its XAML-defined visual tree; it
 * adds no state or logic of its own.
 */
using SyneLin.WsBase;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Unity;
using static SyneLin.WsLibCssClient.CssEditor;

namespace SyneLin.WsLibCssClient
{
    /// <summary>
    /// Interaction logic for CssTypeNavigator.xaml
    /// </summary>
    public partial class CssTypeNavigator : UserControl
    {
        public CssTypeNavigator()
        {
            InitializeComponent();
        }
    }
}
