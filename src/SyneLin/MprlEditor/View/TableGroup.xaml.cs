/*
 * Code-behind for a Telerik ribbon group laid out in XAML; the constructor just loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Telerik.Windows.Controls;

namespace SyneLin.MprlEditor.View
{
	/// <summary>
	/// Interaction logic for TableGroup.xaml
	/// </summary>
	public partial class TableGroup : RadRibbonGroup
	{	
		public TableGroup()
		{
			this.InitializeComponent();
		}
	}
}
