/*
 * Produces section and bay labels, registers the purlins tab page service with the project-item
 * tab dispatcher, and builds the cantilever view. The view adds two bay-type command buttons only
 * when a given command-line switch is present.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;
using CommonServiceLocator;
using Instances;
using Prism.Ioc;
using Prism.Modularity;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.Purlins;
using Pelvilor.Purlins.Services;
using Pelvilor.Purlins.Views;
using Pelvilor.Resources.Properties;

namespace Instances
{
	internal static class LabelHelper
	{
		/// <summary>
		/// For the SS system, indices 0 to 2 map to fixed labels and any other index falls through
		/// to an empty string. For other systems, every index before the last gets its one-based
		/// number, and the last index or any beyond it gets SS_Next. For example, with count 4,
		/// indices 0 to 2 give "1", "2" and "3", and index 3 gives SS_Next. With count 0, no index
		/// is below -1, so SS_Next is returned.
		/// </summary>
		public static string GetSectionLabel(int index, int count, TalvedexSystem system)
		{
			bool flag = system == TalvedexSystem.SS;
			string result;
			if (flag)
			{
				switch (index)
				{
				case 0:
					result = StringTable.DecodeString(393);
					return result;
				case 1:
					result = StringTable.DecodeString(402);
					return result;
				case 2:
					result = Resources.SS_Next;
					return result;
				}
			}
			else
			{
				bool flag2 = index < count - 1;
				if (flag2)
				{
					result = (index + 1).ToString();
					return result;
				}
				result = Resources.SS_Next;
				return result;
			}
			result = string.Empty;
			return result;
		}

		/// <summary>
		/// Follows the same rules as GetSectionLabel, except that the third SS label comes from the
		/// string table instead of Resources.SS_Next.
		/// </summary>
		public static string GetBayLabel(int index, int count, TalvedexSystem system)
		{
			bool flag = system == TalvedexSystem.SS;
			string result;
			if (flag)
			{
				switch (index)
				{
				case 0:
					result = StringTable.DecodeString(393);
					return result;
				case 1:
					result = StringTable.DecodeString(402);
					return result;
				case 2:
					result = StringTable.DecodeString(411);
					return result;
				}
			}
			else
			{
				bool flag2 = index < count - 1;
				if (flag2)
				{
					result = (index + 1).ToString();
					return result;
				}
				result = Resources.SS_Next;
				return result;
			}
			result = string.Empty;
			return result;
		}
	}
}

namespace Pelvilor.Purlins
{
	public class PurlinsModule : IModule
	{
		public PurlinsModule()
		{
		}

		/// <summary>
		/// Prism runs this after RegisterTypes, so resolving IPurlinsTabPageService depends on the
		/// registration made there.
		/// </summary>
		public void OnInitialized(IContainerProvider containerProvider)
		{
			containerProvider.Resolve<IProjectItemDispatcherTabService>().RegisterModuleTabService(ProductCategory.Purlins, containerProvider.Resolve<IPurlinsTabPageService>());
		}

		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			// As a singleton, the dispatcher and any other resolver share one tab page service
			// instance.
			containerRegistry.RegisterSingleton<IPurlinsTabPageService, PurlinsTabPageService>();
		}
	}
}

namespace Pelvilor.Purlins.Views
{
	public partial class CantileverView : ModuleViewBase
	{
		public CantileverView(IServiceLocator serviceLocator)
		{
			this.InitializeComponent();
			base.Initialize(serviceLocator);
			bool flag = CommandLineArgs.Contains(StringTable.DecodeString(585));
			if (flag)
			{
				Button button = new Button
				{
					Content = StringTable.DecodeString(600)
				};
				// Both buttons bind Command to the same path on the view's DataContext. They
				// differ only in CommandParameter, which selects the BayType passed to the
				// command.
				button.SetBinding(ButtonBase.CommandProperty, new Binding(StringTable.DecodeString(613)));
				button.CommandParameter = BayType.Cantilever;
				Button button2 = new Button
				{
					Content = StringTable.DecodeString(654)
				};
				button2.SetBinding(ButtonBase.CommandProperty, new Binding(StringTable.DecodeString(613)));
				button2.CommandParameter = BayType.GableWall;
				StackPanel stackPanel = new StackPanel
				{
					Orientation = System.Windows.Controls.Orientation.Vertical,
					Margin = new Thickness(10.0),
					VerticalAlignment = System.Windows.VerticalAlignment.Top
				};
				stackPanel.Children.Add(button);
				stackPanel.Children.Add(button2);
				// The panel goes into column 5 of layoutGrid, beside the XAML-defined content.
				Grid.SetColumn(stackPanel, 5);
				this.layoutGrid.Children.Add(stackPanel);
			}
		}
	}
}
