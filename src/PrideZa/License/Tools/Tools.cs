/*
 * Helpers for the licensing layer: token anonymization, form models for sign-in and module flags,
 * a FeatureId-to-flag mapping over IConfigurationOptions, and a scan of the processes registered
 * in cross-process data. The two FeatureId switches mirror each other, so a new feature needs a
 * case in both, and an unhandled id throws. The process scan turns each registered id into a live
 * process and a name key.
 */
using PrideZa.License.Seat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace PrideZa.License.Tools
{
	public static class IAnonymizableTokenExtension
	{
		/// <summary>
		/// Null plain text gives an empty string. Otherwise the result is the fixed prefix followed
		/// by the value minus its last six characters: a 10-character value keeps its first 4, and
		/// a value of 6 or fewer characters keeps nothing.
		/// </summary>
		public static string GetAnonymizedValue(this IAnonymizableToken anonymizableToken)
		{
			if(anonymizableToken.PlainTextValue != null)
			{
				if(anonymizableToken.PlainTextValue.Length <= 6)
				{
					return "HS256:";
				}
				else
				{
					return $"HS256:{anonymizableToken.PlainTextValue.Substring(0,anonymizableToken.PlainTextValue.Length - 6)}";
				}
			}
			else
			{
				return "";
			}
		}
	}

	public class Modules
	{
		/// <summary>
		/// Every module flag starts enabled, so a freshly built object requests all features until
		/// callers clear some.
		/// </summary>
		public Modules()
		{
			CEx = true;
			CEn = true;
			PEx = true;
			PEn = true;
			SEx = true;
			SEn = true;
			Deve = true;
			Edu = true;
			Trial = true;
		}
		public bool CEx { get; set; }
		public bool CEn { get; set; }
		public bool PEx { get; set; }
		public bool PEn { get; set; }
		public bool SEx { get; set; }
		public bool SEn { get; set; }
		public bool Deve { get; set; }
		public bool Edu { get; set; }
		public bool Trial { get; set; }
	}

	public class UserCredentials
	{
		public UserCredentials() { }
		public string? UserName { get; set; }
		public string? Password { get; set; }
	}

	public class AuthenticationForm
	{
		public AuthenticationForm() { }
		public UserCredentials? UserCredentials { get; set; }
		public ProxySettings? ProxySettings { get; set; }
		public bool RememberMe { get; set; }
		public bool KeepUserSignedIn { get; set; }
		public bool SignedIn { get; set; }
		public Modules? Modules { get; set; }
	}

	public class ProxySettings
	{
		public ProxySettings() { }
		public bool UseProxy { get; set; }
		public string? UserName { get; set; }
		public string? Password { get; set; }
		public string? IpAddress { get; set; }
		public string? Port { get; set; }
    }

	public static class IConfigurationOptionsExtension
	{
		/// <summary>
		/// Reads the flag whose name matches the FeatureId. An id without a case throws rather than
		/// defaulting to false.
		/// </summary>
		public static bool GetFeatureRequestedStatus(this IConfigurationOptions configurationOptions, FeatureId id)
		{
			switch(id)
			{
				case FeatureId.CEx:
				{
					return configurationOptions.CEx;
				}
				case FeatureId.CEn:
				{
					return configurationOptions.CEn;
				}
				case FeatureId.PEx:
				{
					return configurationOptions.PEx;
				}
				case FeatureId.PEn:
				{
					return configurationOptions.PEn;
				}
				case FeatureId.SEx:
				{
					return configurationOptions.SEx;
				}
				case FeatureId.SEn:
				{
					return configurationOptions.SEn;
				}
				case FeatureId.Deve:
				{
					return configurationOptions.Deve;
				}
				case FeatureId.Edu:
				{
					return configurationOptions.Edu;
				}
				case FeatureId.Trial:
				{
					return configurationOptions.Trial;
				}
				default:
				{
					throw new Exception($"Feature Id {id} should be handled!");
                }
			}
		}
		/// <summary>
		/// Writes the same flag the getter reads, so a Set followed by a Get for a handled id
		/// returns the value written.
		/// </summary>
		public static void SetFeatureRequestedStatus(this IConfigurationOptions configurationOptions, FeatureId id, bool requested)
		{
			switch (id)
			{
				case FeatureId.CEx:
				{
					configurationOptions.CEx = requested;
					break;
				}
				case FeatureId.CEn:
				{
					configurationOptions.CEn = requested;
					break;
				}
				case FeatureId.PEx:
				{
					configurationOptions.PEx = requested;
					break;
				}
				case FeatureId.PEn:
				{
					configurationOptions.PEn = requested;
					break;
				}
				case FeatureId.SEx:
				{
					configurationOptions.SEx = requested;
					break;
				}
				case FeatureId.SEn:
				{
					configurationOptions.SEn = requested;
					break;
				}
				case FeatureId.Deve:
				{
					configurationOptions.Deve = requested;
					break;
				}
				case FeatureId.Edu:
				{
					configurationOptions.Edu = requested;
					break;
				}
				case FeatureId.Trial:
				{
					configurationOptions.Trial = requested;
					break;
				}
				default:
				{
    				throw new Exception($"Feature Id {id} should be handled!");
				}
			}

        }
	}

	public static class ICrossProcessCommunicationDataExtension
	{
		private static readonly Diagnostics.IIdeaLogger _logger = Diagnostics.IdeaLogger.GetSpecificLogger(
			"PrideZa.License.Rfid.Attach",
			Diagnostics.LoggerCreationOptions.PerCall);

		/// <summary>
		/// Returns the name keys of registered processes plus the count of processes skipped by the
		/// file-name check. A process that cannot be looked up or inspected is logged and left out
		/// of both.
		/// </summary>
		public static (IList<string>, int) GetOtherRegisteredProcessNamesByType(this ICrossProcessCommunicationData crossProcessCommunicationData)
		{
			var processIdsByType = new List<string>();
			int count = 0;
			foreach (var pId in crossProcessCommunicationData.RegisteredProcessIds())
			{
				try
				{
					_logger.Info($"Found registered process id = {pId}");
					using (Process? otherProcess = Process.GetProcessById(pId))
					{
						if (otherProcess != null)
						{
							_logger.Info($"Found process associated with process id = {pId}, main window title = {otherProcess.MainWindowTitle}");
							// Main-module file names are compared case-insensitively. A match is
							// counted but not added to the list.
							if (string.Equals(Path.GetFileName(otherProcess.MainModule.FileName), "excluded-process.exe", StringComparison.OrdinalIgnoreCase))
							{
								_logger.Info($"Found process with id = {pId} is this process. Ignoring.");
								count++;
								continue;
							}

							string key = otherProcess.ProcessName;
							// The key is ProcessName, suffixed with the window title when there is
							// one: "app" with title "Main" gives "app_Main". Processes with equal
							// keys each add their own entry.
							if(!string.IsNullOrEmpty(otherProcess.MainWindowTitle))
							{
								key = $"{key}_{otherProcess.MainWindowTitle}";
							}
							_logger.Info($"Name of process is {key}");
							processIdsByType.Add(key);
						}
					}
				}
				catch (Exception ex)
				{
					// GetProcessById throws for an id with no running process. Such ids end up
					// here and are skipped, so the scan carries on with the rest.
					_logger.Error("Failed to find process using root process id", ex);
					_logger.Info($"Ignoring process with id {pId}");
				}
			}

			_logger.Info($"Found {count} processes associated with given execution path. Count of other processes is {processIdsByType.Count}.");
			return (processIdsByType, count);
		}
	}
}
