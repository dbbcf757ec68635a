/*
 * A templated WPF control that hosts a CefSharp browser to show a report, with toolbar parts for
 * printing, print preview, PDF export, comments, date and combination settings. The static
 * constructor initializes CEF for the process, with a per-process cache and the local-file scheme.
 * Navigate stores the report URI and a regenerate callback, and OnApplyTemplate wires the template
 * parts and loads the page. Print preview and PDF export share one temporary PDF that GetTempPdf
 * creates lazily. Each regenerate callback deletes that PDF and reloads the report, so an outdated
 * PDF is never reused. Every named part must exist in the template, because lookups are
 * null-forgiven.
 */
using CefSharp;
using CefSharp.Wpf;
using PrideZa.Diagnostics;
using Pelvilor.Common.Report;
using Pelvilor.Resources.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Globalization;

namespace Pelvilor.Common
{
	public class WebBrowserControl : Control
	{
		/// <summary>
		/// Identifies the <see cref="CurrentNote"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CurrentNoteProperty;
		/// <summary>
		/// Identifies the <see cref="Date"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DateProperty;
		/// <summary>
		/// Identifies the <see cref="PrintFooter"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PrintFooterProperty;
		/// <summary>
		/// Identifies the <see cref="PrintHeader"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PrintHeaderProperty;

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("pelvilor.common.webbrowsercontrol");
		/// <summary>
		/// Names of template parts that OnApplyTemplate and the regenerate callbacks look up.
		/// </summary>
		private const string PART_WebBrowser = @"PART_WebBrowser";
		private const string PART_PrintPreview = @"PART_PrintPreview";
		private const string PART_Print = @"PART_Print";
		private const string PART_SaveAsPdf = @"PART_SaveAsPdf";
		private const string PART_Comment = @"PART_Comment";
		private const string PART_DateTime = @"PART_DateTime";
		private const string PART_DateTimeHeader = @"PART_DateTimeHeader";
		private const string PART_CombinationSettings = @"PART_CombinationSettings";

		/// <summary>
		/// The first access, and any access after the path is reset, creates a new randomly named
		/// folder under the temp directory. Only the path is produced; the PDF itself is written by
		/// GetTempPdf.
		/// </summary>
		private string? TempPdfPath
		{
			get
			{
				if (String.IsNullOrEmpty(tempPdfPath))
				{
					string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
					Directory.CreateDirectory(tempDirectory);
					tempPdfPath = Path.Combine(tempDirectory, @"pelvilor.pdf");
				}
				return tempPdfPath;
			}
		}

		#region workaround print preview header footer

		/// <summary>
		/// These are Internet Explorer page-setup registry values. RestoreHeaderFooter writes back
		/// each saved value that is non-null, then clears it.
		/// </summary>
		private const string pageSetupRegistry = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\PageSetup";
		private const string headerNameRegistry = @"header";
		private const string footerNameRegistry = @"footer";
		private const string printBackgroundNameRegistry = @"Print_Background";
		private object? headerTemp;
		private object? footerTemp;
		private object? printBackgroundTemp;
		#endregion


		static WebBrowserControl()
		{
			CurrentNoteProperty = DependencyProperty.Register(nameof(CurrentNote), typeof(string), typeof(WebBrowserControl), new PropertyMetadata(String.Empty));
			DateProperty = DependencyProperty.Register(nameof(Date), typeof(DateTime), typeof(WebBrowserControl), new PropertyMetadata());
			PrintFooterProperty = DependencyProperty.Register(nameof(PrintFooter), typeof(string), typeof(WebBrowserControl), new PropertyMetadata("&b&b&p/&P"));
			PrintHeaderProperty = DependencyProperty.Register(nameof(PrintHeader), typeof(string), typeof(WebBrowserControl), new PropertyMetadata(String.Empty));

			DefaultStyleKeyProperty.OverrideMetadata(typeof(WebBrowserControl), new FrameworkPropertyMetadata(typeof(WebBrowserControl)));

			// Cef.Initialize may run only once per process, so the guard skips setup when CEF is
			// already running.
			if (!Cef.IsInitialized)
			{
				string cachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Path.Combine("Pelvilor", "cef_cache"));
				if (!Directory.Exists(cachePath))
					Directory.CreateDirectory(cachePath);

				ideaLogger.LogDebug("Initializing Cef");
				// Adding the process id gives each running instance its own cache folder, for
				// example ...\Pelvilor\cef_cache\1234.
				cachePath = Path.Combine(cachePath, Process.GetCurrentProcess().Id.ToString());
				if (!Directory.Exists(cachePath))
					Directory.CreateDirectory(cachePath);

				var settings = new CefSettings();
				settings.CachePath = cachePath;
				settings.LogSeverity = LogSeverity.Disable;
				settings.Locale = CultureInfo.CurrentUICulture.ToString();
				// Custom schemes must be part of the settings passed to Initialize; this is what
				// routes the local-file URLs to the factory.
				settings.RegisterScheme(new CefCustomScheme { SchemeName = CefSharpSchemeLocalFileHandlerFactory.SchemeName, SchemeHandlerFactory = new CefSharpSchemeLocalFileHandlerFactory() });
				settings.CefCommandLineArgs.Add("disable-application-cache", "1");
				settings.CefCommandLineArgs.Add("disable-gpu-shader-disk-cache", "1");
				settings.DisableGpuAcceleration();

				CefSharpSettings.SubprocessExitIfParentProcessClosed = true;
				Cef.Initialize(settings, performDependencyCheck: false, browserProcessHandler: null);
				ideaLogger.LogDebug("Cef is initialized");
			}
		}

		#region Dependency Properties
		public DateTime Date
		{
			get => (DateTime)GetValue(DateProperty);
			set => SetValue(DateProperty, value);
		}

		public string CurrentNote
		{
			get => (string)GetValue(CurrentNoteProperty);
			set => SetValue(CurrentNoteProperty, value);
		}

		public string PrintFooter
		{
			get => (string)GetValue(PrintFooterProperty);
			set => SetValue(PrintFooterProperty, value);
		}

		public string PrintHeader
		{
			get => (string)GetValue(PrintHeaderProperty);
			set => SetValue(PrintHeaderProperty, value);
		}
		#endregion

		private Uri? uri;
		private IWpfWebBrowser? webBrowser;
		private Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>>? regenerateDocument = null;
		private string? tempPdfPath;

		/// <summary>
		/// Before the template is applied there is no browser yet, so the load waits for
		/// OnApplyTemplate. The regenerate callback given here decides, once in OnApplyTemplate,
		/// whether the comment and header buttons are shown.
		/// </summary>
		public void Navigate(Uri uri, Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>> regenerateDocument)
		{
			this.uri = uri;
			this.regenerateDocument = regenerateDocument;
			if (webBrowser != null)
			{
				webBrowser.Load(uri.ToString());
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			webBrowser = GetTemplateChild(PART_WebBrowser) as IWpfWebBrowser;

			if (uri != null)
			{
				webBrowser!.Load(uri.ToString());
			}

			// On unload, the temp PDF and its folder are deleted and the path is reset, so the
			// next access creates a fresh folder. Failures are logged rather than thrown.
			this.Unloaded += (_, __) =>
			{
				try
				{
					string filePath = TempPdfPath!;
					if (File.Exists(filePath))
						File.Delete(filePath);

					string? directoryPath = Path.GetDirectoryName(filePath);
					if (Directory.Exists(directoryPath))
						Directory.Delete(directoryPath, recursive: true);
					tempPdfPath = null;
				}
				catch (Exception ex)
				{
					ideaLogger.LogWarning("Unable to delete report temp directory", ex);
				}
			};

			var printPreview = (GetTemplateChild(PART_PrintPreview) as System.Windows.Controls.Primitives.ToggleButton)!;
			// Checking the toggle shows the generated PDF in place of the report; unchecking
			// reloads the report URI.
			printPreview.Checked += async (_, __) =>
			{
				string tempPdf = await GetTempPdf();
				if (!string.IsNullOrEmpty(tempPdf))
				{
					webBrowser!.Load(tempPdf);
				}
			};
			printPreview.Unchecked += (_, __) =>
			{
				webBrowser!.Load(uri.ToString());
			};

			((GetTemplateChild(PART_Print) as Button)!).Click += OnPrintClick;
			((GetTemplateChild(PART_SaveAsPdf) as Button)!).Click += OnSaveAsPdfClick;

			var comment = (GetTemplateChild(PART_Comment) as Button)!;
			comment.Click += OnCommentClick;

			((GetTemplateChild(PART_DateTime) as DatePicker)!).SelectedDateChanged += SelectedDateChanged;

			((GetTemplateChild(PART_CombinationSettings) as Button)!).Click += OnCombinationSettingsClick;

			var headerParameters = (GetTemplateChild(PART_DateTimeHeader) as Button)!;

			if (regenerateDocument == null)
			{
				comment.Visibility = Visibility.Collapsed;
				headerParameters.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Counts date-change events: the second event is ignored and resets the count. Events 1, 3
		/// and 5 regenerate; events 2 and 4 do nothing.
		/// </summary>
		int numCall = 0;
		private void SelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			var vm = this.DataContext as ReportViewModel;

			numCall++;
			if (numCall == 2)
			{
				numCall = 0;
				return;
			}

			// Takes the date from the ReportViewModel DataContext, not the Date property. The
			// callback stores the new URI before unchecking preview, so the Unchecked handler
			// already loads the new report. It then deletes the stale PDF and loads the report
			// again.
			regenerateDocument!.Invoke(vm.Date, ReportBuilderBase.ReportActionType.Date, (string _uri) =>
			{
				uri = new Uri(_uri);
				if (webBrowser != null)
				{
					var printPreview = (GetTemplateChild(PART_PrintPreview) as System.Windows.Controls.Primitives.ToggleButton)!;
					// File.Delete does not throw when the file is already absent.
					File.Delete(TempPdfPath);
					printPreview.IsChecked = false;
					webBrowser.Load(uri.ToString());
				}
			});
		}

		private void OnPrintClick(object sender, RoutedEventArgs e)
		{
			ideaLogger.LogInformation("Print started");
			SetHeaderFooter();
			// Opens Chromium's print dialog for the page currently loaded, which may be the report
			// or the PDF preview.
			webBrowser!.Print();
			ideaLogger.LogInformation("Print ended");
		}

		private void SetHeaderFooter()
		{
			
		}

		public void RestoreHeaderFooter()
		{
			if (headerTemp != null)
			{
				Registry.SetValue(pageSetupRegistry, headerNameRegistry, headerTemp.ToString()!, RegistryValueKind.String);
				headerTemp = null;
			}
			if (footerTemp != null)
			{
				Registry.SetValue(pageSetupRegistry, footerNameRegistry, footerTemp.ToString()!, RegistryValueKind.String);
				footerTemp = null;
			}
			if (printBackgroundTemp != null)
			{
				Registry.SetValue(pageSetupRegistry, printBackgroundNameRegistry, printBackgroundTemp.ToString()!, RegistryValueKind.String);
				printBackgroundTemp = null;
			}
		}

		private void OnPrintPreviewClick(object sender, RoutedEventArgs e)
		{
			ideaLogger.LogInformation("Print preview started");
			ideaLogger.LogInformation("Print preview ended");
		}

		private void OnCommentClick(object sender, RoutedEventArgs e)
		{
			ideaLogger.LogInformation("Print preview started");
			// Same reload sequence as a date change, but uses the Date dependency property and the
			// Comment action.
			regenerateDocument!.Invoke(Date, ReportBuilderBase.ReportActionType.Comment, (string _uri) =>
			{
				uri = new Uri(_uri);
				if (webBrowser != null)
				{
					File.Delete(TempPdfPath);
					(GetTemplateChild(PART_PrintPreview) as System.Windows.Controls.Primitives.ToggleButton)!.IsChecked = false;
					webBrowser.Load(uri.ToString());
				}
			});

			ideaLogger.LogInformation("Print preview ended");
		}

		private void OnCombinationSettingsClick(object sender, RoutedEventArgs e)
		{
			ideaLogger.LogInformation("Print preview started");
			// Same reload sequence with the CombinationType action.
			regenerateDocument!.Invoke(Date, ReportBuilderBase.ReportActionType.CombinationType, (string _uri) =>
			{
				uri = new Uri(_uri);
				if (webBrowser != null)
				{
					File.Delete(TempPdfPath);
					(GetTemplateChild(PART_PrintPreview) as System.Windows.Controls.Primitives.ToggleButton)!.IsChecked = false;
					webBrowser.Load(uri.ToString());
				}
			});

			ideaLogger.LogInformation("Print preview ended");
		}

		private async void OnSaveAsPdfClick(object sender, RoutedEventArgs e)
		{
			ideaLogger.LogInformation("Save as pdf started");
			var saveFileDialog = new Microsoft.Win32.SaveFileDialog
			{
				DefaultExt = ".pdf",
				Filter = "Pdf documents (.pdf)|*.pdf"
			};

			// The PDF is generated only after the user confirms a target. An existing temp PDF is
			// copied, overwriting the chosen file, and then opened. Copy or open failures are
			// shown in a message box.
			if (saveFileDialog.ShowDialog() == true)
			{
				string tempPdf = await GetTempPdf();
				if (!string.IsNullOrEmpty(tempPdf))
				{
					ideaLogger.LogInformation("Save as pdf ended successfully");
					try
					{
						File.Copy(tempPdf, saveFileDialog.FileName, overwrite: true);
						Process.Start(saveFileDialog.FileName);
					}
					catch (Exception ex)
					{
						ideaLogger.LogInformation("Unable to save pdf", ex);
						MessageBox.Show(Pelvilor.Resources.Properties.Resources.SavePdfFailed + "\r\n" + ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Hand);
					}
				}
				else
				{
					ideaLogger.LogInformation($"Unable to save Pdf, check you have write permissions to {saveFileDialog.FileName}");
					MessageBox.Show($"Unable to save Pdf, check you have write permissions to {saveFileDialog.FileName}");
				}
			}
		}

		/// <summary>
		/// Raises PrintFinished whenever CEF reports completion, whether or not it succeeded;
		/// Dispose only sets IsDisposed.
		/// </summary>
		internal class PrintPreviewCallback : IPrintToPdfCallback
		{
			public PrintPreviewCallback(string filePath)
			{
				FilePath = filePath;
			}

			public string FilePath { get; set; }

			public void Dispose()
			{
				IsDisposed = true;
			}

			public bool IsDisposed { get; private set; }

			public event EventHandler<EventArgs>? PrintFinished;

			public void OnPdfPrintFinished(string path, bool ok)
			{
				PrintFinished?.Invoke(this, new EventArgs());
			}
		}

		/// <summary>
		/// Gets temporary pdf file that is used for preview and save as pdf. If the pdf doesn't exists then is generated new.
		/// </summary>
		private async Task<string?> GetTempPdf()
		{
			var vm = this.DataContext as ReportViewModel;
			string pdfPath = TempPdfPath!;
			// An existing temp PDF is reused as-is. A new one is printed only when the file is
			// missing, and null is returned if printing fails.
			if (!File.Exists(pdfPath))
			{
				SetHeaderFooter();

				ideaLogger.LogInformation($"Pdf not exists, create new pdf");
				var settings = GetPdfPrintSettings(vm);
				settings.DisplayHeaderFooter = true;

				var printPreviewCallback = new PrintPreviewCallback(pdfPath);

				if(!await webBrowser!.PrintToPdfAsync(pdfPath, settings))
				{
					ideaLogger.LogInformation($"Create new pdf failed.");
					return null;
				}
			}

			return pdfPath;
		}

		/// <summary>
		/// Builds A4 page settings in inches. 210 × 297 mm becomes about 8.27 × 11.69 in, and the
		/// left, top, right and bottom margins of 20, 30, 10 and 25 mm become about 0.79, 1.18,
		/// 0.39 and 0.98 in. The footer inserts the view model's PrintFooter text as raw HTML on
		/// the left. On the right, Chromium fills the pageNumber and totalPages spans to show
		/// "page/total".
		/// </summary>
		private static PdfPrintSettings GetPdfPrintSettings(ReportViewModel vm)
		{
			static double MillimetersToInches(double millimeter)
			{
				return millimeter / 25.4;
			}

			var pdfPrintSettings = new PdfPrintSettings()
			{
				PaperWidth = MillimetersToInches(210), // A4 size
				PaperHeight = MillimetersToInches(297), // A4 size
				MarginType = CefPdfPrintMarginType.Custom,
				MarginLeft = MillimetersToInches(20),
				MarginTop = MillimetersToInches(30),
				MarginRight = MillimetersToInches(10),
				MarginBottom = MillimetersToInches(25),
				HeaderTemplate = "<span class='title'></span>", // we need to contain 'title' class even if we set attribute 'headerFooterEnabled' to 'false'
				FooterTemplate = "<div style='margin-left:30px'> <span style='font-size: 10px'> " + vm.PrintFooter + " </span></div>" + "<div width='500px' style='margin-left:auto;margin-right:30px;horizontal-align:left'>" +
								 "<span style='font-size: 10px'> " + @"<span class=""pageNumber"" ></span>/<span class=""totalPages"" ></span>" + "</span></div>",
				PrintBackground = true,
			};

			return pdfPrintSettings;
		}
	}
}
