/*
 * Chooses the UI culture from three sources in turn: the Windows app locale override, a -CULTURE:
 * command line argument, then the language in general settings. The first source that yields a
 * culture wins. A failure in a source is logged as a warning and the next one is tried, and null
 * comes back when none succeeds. Each chosen culture takes its number and date formats from the
 * current thread culture, so only the language changes. SetThreadUiLocale then applies a chosen
 * culture to a given thread.
 */
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Models;

namespace PrideZa.ApplicationBase
{
	using System;
	using System.Globalization;
	using System.Threading;
	using System.Threading.Tasks;

	internal static class LocalizationService
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.wpfappbase.localization");

		public static async Task<CultureInfo?> EvaluateRequiredUiLanguage(ISettings<GeneralSettings> generalSettings, IIdeaWindowsInformationGetter ideaWindowsInformationGetter, string[] args)
		{
			CultureInfo? requiredUILocale = null;

			var thread = new Thread(() => { });
			Thread.CurrentThread.LogCurrentUICulture("the Windows system", LogLevel.Information);
			// Cloned once so all three sources copy the same system number and date formats.
			var systemCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
			try
			{
				var uiLanguageFromWindows = ideaWindowsInformationGetter.GetAppLocaleOverride();
				if (!string.IsNullOrEmpty(uiLanguageFromWindows))
				{
					ideaLogger.LogInformation("Overriding the UI language value to '{Locale}'", uiLanguageFromWindows);
					requiredUILocale = new CultureInfo(uiLanguageFromWindows);
					requiredUILocale.NumberFormat = systemCultureInfo.NumberFormat;
					requiredUILocale.DateTimeFormat = systemCultureInfo.DateTimeFormat;

				}
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning("Reading of the overriden UI language from the system failed", ex);
			}

			if(requiredUILocale == null)
			{
				try
				{
					// The search only runs when there are at least two arguments.
					if (args.Length > 1)
					{
						// Array.Find returns the first match; "-culture:de-DE" uppercases to a
						// 14-character string with the prefix, while "-culture:" alone has length
						// 9 and does not match.
						var uiLanguageFromCmdLine = Array.Find(args, s => s.ToUpper() is { Length: > 9 } upper && upper[..9].Equals(("-CULTURE:")));
						if (!string.IsNullOrEmpty(uiLanguageFromCmdLine))
						{
							// Substring on the original argument keeps its case, so
							// "-culture:de-DE" gives "de-DE".
							var uiLanguageCore = uiLanguageFromCmdLine.Substring(9);
							ideaLogger.LogInformation("Overriding the UI language value by the -CULTURE command line argument to '{Locale}'", uiLanguageCore);
							// An unknown culture name makes the constructor throw, which the catch
							// below logs before settings are tried.
							requiredUILocale = new CultureInfo(uiLanguageCore);
							requiredUILocale.NumberFormat = systemCultureInfo.NumberFormat;
							requiredUILocale.DateTimeFormat = systemCultureInfo.DateTimeFormat;
						}
						else
						{
							ideaLogger.LogTrace("-culture argument was not found within the command line arguments");
						}
					}
				}
				catch (Exception ex)
				{
					ideaLogger.LogWarning("Reading of the overriden UI language from the command line arguments failed", ex);
				}
			}

			if (requiredUILocale == null)
			{
				try
				{
					var languageFromSettings = await generalSettings.FetchAsync(root => root.Customization.Localization.Language);

					ideaLogger.LogInformation("Required UI language loaded from General settings is '{Locale}'", languageFromSettings);
					// A failing settings fetch or culture name is caught below and leaves the
					// result null.
					requiredUILocale = new CultureInfo(languageFromSettings);
					requiredUILocale.NumberFormat = systemCultureInfo.NumberFormat;
					requiredUILocale.DateTimeFormat = systemCultureInfo.DateTimeFormat;
				}
				catch (Exception ex)
				{
					ideaLogger.LogWarning("Reading of the default UI language from settings failed", ex);
				}
			}

			ideaLogger.LogInformation(
				"UI language to be used for this application is '{Locale}' (number decimal separator '{DecimalSeparators}', short date format '{ShortDateFormat}')",
				requiredUILocale?.Name, requiredUILocale?.NumberFormat.NumberDecimalSeparator, 
				requiredUILocale?.DateTimeFormat.ShortDatePattern);

			return requiredUILocale;
		}

		public static void SetThreadUiLocale(Thread thread, CultureInfo? requiredUILocale, string context)
		{
			ideaLogger.LogTrace("Setting the UI language for {Context}", context);
			thread.LogCurrentUICulture(context, LogLevel.Trace);

			// Null leaves the thread's current UI culture unchanged.
			if (requiredUILocale != null)
			{
				try
				{
					thread.SetCurrentUICulture(requiredUILocale, context);
				}
				catch (Exception ex)
				{
					ideaLogger.LogWarning("Setting of {Context} failed", ex, context);
				}
			}
			else
			{
				ideaLogger.LogDebug("The application starts with default language for the UI, no specific language was configured for {Context}", context);
			}
		}
	}
}
