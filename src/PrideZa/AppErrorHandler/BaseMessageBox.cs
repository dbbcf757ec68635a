/*
 * Base window for message boxes. When it loads, it fills an icon supplied by a derived class with
 * geometry and a fill brush chosen by Design, then activates itself once the dispatcher is idle.
 * Design must be set before Loaded fires, or the icon is drawn without it. A static helper picks
 * an owner window: a visible window whose type name equals iMust, else the visible main window.
 */
using MahApps.Metro.Controls;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace PrideZa.AppErrorHandler
{
	public abstract class BaseMessageBox : MetroWindow, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public MessageDesigns Design { get; set; }

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected BaseMessageBox()
		{
			Loaded += UserControl_Loaded;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			InitializeImageDesign();
			// Activation is queued at ContextIdle, so it runs after pending layout and rendering
			// work rather than inside the Loaded handler.
			Dispatcher.BeginInvoke(
				new System.Action(() =>
				{
					Activate();
				})
				, System.Windows.Threading.DispatcherPriority.ContextIdle);
		}
		/// <summary>
		/// Override to return the Path element that shows the icon; the default null makes
		/// InitializeImageDesign do nothing.
		/// </summary>
		protected virtual Path GetIconPath()
		{
			return null;
		}

		protected void InitializeImageDesign()
		{
			Path path = GetIconPath();
			if (path == null)
				return;
			// Designs other than Error and Warning leave the path's Data and Fill unchanged.
			switch (Design)
			{
				case MessageDesigns.Error:
					path.Data = System.Windows.Media.Geometry.Parse("M20 40C31.0457 40 40 31.0457 40 20C40 8.9543 31.0457 0 20 0C8.9543 0 0 8.9543 0 20C0 31.0457 8.9543 40 20 40ZM13.3929 12.9018L12.9018 13.3929L18.5089 18.9999L12.9018 24.6069L13.3929 25.0981L19.0001 19.4909L24.6072 25.098L25.0983 24.6068L19.4912 18.9999L25.0983 13.3929L24.6071 12.9018L19.0001 18.5088L13.3929 12.9018Z");
					path.Fill = new BrushConverter().ConvertFromString("#D13438") as SolidColorBrush;
					break;
				case MessageDesigns.Warning:
					path.Data = System.Windows.Media.Geometry.Parse("M22.7485 1.58932C21.9492 0.217204 19.9694 0.217203 19.1701 1.58932L0.694857 33.2635C-0.124203 34.6682 0.89718 36.4214 2.52341 36.4214H39.3951C41.0214 36.4214 42.0432 34.6682 41.2241 33.2635L22.7485 1.58932ZM20.9593 14.5909H18.2418V24.1063H20.9593V14.5909ZM18.2418 27.3162V30.0336H20.9593V27.3162H18.2418Z");
					path.Fill = new BrushConverter().ConvertFromString("#EAA300") as SolidColorBrush;
					break;
			}
		}

		public static Window TryToFindOwnerWindow()
		{
			if (Application.Current != null)
			{
				// This is compared with the full runtime type name, and the first visible match is
				// returned ahead of the main window.
				string iMust = "SyneLin.ImportUI.ProgressSplashWindow";
				foreach (Window window in Application.Current.Windows)
				{
					if (window != null && window.GetType().ToString() == iMust && window.IsVisible)
					{
						return window;
					}
				}
				if (Application.Current.MainWindow?.IsVisible == true)
				{
					return Application.Current.MainWindow;
				}
			}
			// Reached when there is no Application or no candidate window is visible.
			return null;
		}
	}
}
