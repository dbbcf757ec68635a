using System.Windows;
using System.Windows.Controls;
using Pelvilor.Common;

namespace Pelvilor.Purlins.Views
{
	/// <summary>
	/// Represents ResultsInfoView.xaml
	/// </summary>
	public partial class ResultsInfoView : UserControl
	{
		/// <summary>
		/// Initializes the <see cref="ResultsInfoView"/> instance.
		/// </summary>
		public ResultsInfoView()
		{
			InitializeComponent();
		}
	}

	/// <summary>
	/// Template selector for current member in project tree
	/// </summary>
	public class PurlinModelTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Sleeved butt extended template definition.
		/// </summary>
		public DataTemplate ButtTemplateExt { get; set; }

		/// <summary>
		/// Sleeved section extended template definition.
		/// </summary>
		public DataTemplate SleevedTemplateExt { get; set; }

		/// <summary>
		/// H beam/ selsalix extended template definition.
		/// </summary>
		public DataTemplate HebTemplateExt { get; set; }
		/// <summary>
		/// H beam/ selsalix extended template definition.
		/// </summary>
		public DataTemplate SelsalixTemplateExt { get; set; }


		/// <summary>
		/// Simple select template method
		/// </summary>
		/// <param name="item"></param>
		/// <param name="container"></param>
		/// <returns></returns>
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// The item is cast directly, so any item that is not an TalvedexSystem value throws
			// InvalidCastException instead of reaching the default branch; a null item throws
			// NullReferenceException on unboxing.
			switch ((Pelvilor.DataModel.TalvedexSystem)(item))
			{
				// Each template property must be set in XAML; an unset property returns null and
				// the item shows with default presentation.
				case Pelvilor.DataModel.TalvedexSystem.Butt:
					return ButtTemplateExt;
				case Pelvilor.DataModel.TalvedexSystem.Sleeved:
					return SleevedTemplateExt;
				case Pelvilor.DataModel.TalvedexSystem.Heb:
					return HebTemplateExt;
				case Pelvilor.DataModel.TalvedexSystem.Selsalix:
					return SelsalixTemplateExt;
				// Values without a dedicated template fall back to the base selector, which
				// returns null, so the container uses its default presentation.
				default:
					return base.SelectTemplate(item, container);
			}
		}
	}
}
