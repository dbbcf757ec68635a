/*
 * Code-behind for a Telerik ribbon group whose contents come from XAML; the constructor only loads
 * that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Telerik.Windows.Controls;

namespace SyneLin.MprlEditor.View
{
	/// <summary>
	/// Interaction logic for TableGroupGroup.xaml
	/// </summary>
	public partial class TableGroupGroup : RadRibbonGroup
	{	
		public TableGroupGroup()
		{
			this.InitializeComponent();
		}
	}
}
