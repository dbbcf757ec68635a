/*
 * Shows product information in a user control that binds to itself: application name, feature or
 * beta text, assembly version and icon. At construction, Update reads the license seat status to
 * fill Text1 and formats the executing assembly's version into Version. HyperLinkCommand logs each
 * link click and opens it in the shell, showing an error box on failure. Releasing the right mouse
 * button copies the header, version and Text1 to the clipboard.
 */
using PrideZa.Diagnostics.UserEvents;
using PrideZa.Translation;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Prism.Commands;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SyneLin.WsBase
{
	/// <summary>
	/// View of information about product version
	/// </summary>
	public partial class AboutView : UserControl
	{
		/// <summary>
		/// Name of the application
		/// </summary>
		public string AppName { get { return (string)GetValue(AppNameProperty); } set { SetValue(AppNameProperty, value); } }
		public static readonly DependencyProperty AppNameProperty = DependencyProperty.Register("AppName", typeof(string), typeof(AboutView), new PropertyMetadata(string.Empty));

		/// <summary>
		/// Flag for indication of closing button
		/// </summary>
		public bool CloseButton { get { return (bool)GetValue(CloseButtonProperty); } set { SetValue(CloseButtonProperty, value); } }
		public static readonly DependencyProperty CloseButtonProperty = DependencyProperty.Register("CloseButton", typeof(bool), typeof(AboutView), new PropertyMetadata(false));

		/// <summary>
		/// Image of the AboutView window icon
		/// </summary>
		public ImageSource Icon { get { return (ImageSource)GetValue(IconProperty); } set { SetValue(IconProperty, value); } }
		public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(ImageSource), typeof(AboutView));

		/// <summary>
		/// In a beta environment the getter returns the Beta resource text in place of the stored
		/// value, while the setter still stores. Code reading this CLR property, such as
		/// SetVersionToClipboard, sees the substitution; WPF bindings read the dependency property
		/// directly.
		/// </summary>
		public string Text1 {
			get {
				if (IdeaDiagnostics.RunningInBetaEnvironment())
				{
					return PrideZa.Translation.Resources.Beta;
				}
				return (string)GetValue(Text1Property); }
			set {
				  SetValue(Text1Property, value); }
		}
		// Using a DependencyProperty as the backing store for Text1.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty Text1Property = DependencyProperty.Register("Text1", typeof(string), typeof(About), new FrameworkPropertyMetadata(string.Empty));

		/// <summary>
		/// Logger for the "aboutdialog" category, used by HyperLink for click events and failures.
		/// </summary>
		private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("aboutdialog");
		public string Text2
		{
			get { return (string)GetValue(Text2Property); }
			set { SetValue(Text2Property, value); }
		}
		// Using a DependencyProperty as the backing store for Text2.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty Text2Property = DependencyProperty.Register("Text2", typeof(string), typeof(About), new PropertyMetadata(string.Empty));

		public DelegateCommand<object> HyperLinkCommand { get; private set; }

		public string Version
		{
			get { return (string)GetValue(VersionProperty); }
			set { SetValue(VersionProperty, value); }
		}
		// Using a DependencyProperty as the backing store for Version.  This enables animation, styling, binding, etc...
		public static readonly DependencyProperty VersionProperty = DependencyProperty.Register("Version", typeof(string), typeof(About), new FrameworkPropertyMetadata(string.Empty));
	
	public 	AboutView()
		{
			// DataContext is set to the control itself so XAML bindings resolve against these
			// properties, and Update fills them once.
			InitializeComponent();

			HyperLinkCommand = new DelegateCommand<object>(HyperLink);
			DataContext = this;

			Update();
		}
		public void  Update()
		{
			// If GetSeatStatus returns null, the null-conditional leaves reservedFeature null and
			// Text1 keeps its current value.
			var featureService=LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();

			var seatStatus = featureService.GetSeatStatus();
			// Find returns the first reserved feature whose Id matches either of the two feature
			// ids.
			var reservedFeature = seatStatus?.ReservedFeatures.Find(x => x.Id.Equals(FeatureId.CM_CSFCO) || x.Id.Equals(FeatureId.CM_CSFS)); 
			if(reservedFeature!=null)
			   Text1 = reservedFeature.FeatureName;
			Version = CI.Common.TextTools.FormatData(Assembly.GetExecutingAssembly().GetName().Version);

		}

		private void HyperLink(object url)
		{
			try{
				ideaLogger.LogEventInformation(new NavigationLinkClickEvent(url.ToString()));
			
				var hyperlink = new Uri("http://" + url.ToString(), UriKind.Absolute);
				// UseShellExecute makes the operating system open the URI with its default
				// handler.
				Process.Start(new ProcessStartInfo(hyperlink.AbsoluteUri) { UseShellExecute = true });
			}
			catch (Exception e) { 
				ideaLogger.LogError($"Failed to open url \"{url}\" in about dialog: ",e);
				MessageBox.Show(PrideZa.Translation.Resources.OpenHyperLinkError, PrideZa.Translation.Resources.CommonDictionary_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void OnMouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			SetVersionToClipboard();
		}

		private void SetVersionToClipboard()
		{

			
			// Builds three CRLF-separated lines: "PrideZa " and the header text, then the version
			// label and Version, then Text1.
			string version = "PrideZa " + myAppHeader.Text + "\r\n" + versionText.Text+" " + Version+"\r\n"+Text1;

			Clipboard.SetText(version, TextDataFormat.UnicodeText);
			
		}
	}
	
}
