/*
 * Reads the license settings from an XML-backed storage into an in-memory options object, and
 * writes edited copies back. Load builds a ConfigurationOptions from the stored form, and falls
 * back to a fixed default set when nothing is stored or reading throws. Both save methods load a
 * fresh copy and clone it. They turn on change logging on the clone and let the caller's callback
 * edit it. Only when the edited clone differs by value from the loaded one do they copy the module
 * flags into a Modules object, store everything and call the dispatcher's SendAsync. Value
 * equality on ConfigurationOptions therefore decides whether any write or notification happens.
 */
using PrideZa.License.Tools;
using System;
using System.Threading.Tasks;

namespace Licensing
{
	using PrideZa.Diagnostics;
	
	/// <summary>
	/// Keeps no cached options: every public call goes back through Load, so each read or save
	/// starts from what the storage holds at that moment.
	/// </summary>
	internal class LicenseConfigurationStorage : IConfigurationStorage
	{
		/// <summary>
		/// Used only after a successful store, to call SendAsync so other instances learn of the
		/// new configuration.
		/// </summary>
		private ICrossProcessCommunication dispatcher;
		private readonly IAuthenticationXmlStorage authenticationXmlStorage;
		private readonly IRequestedFeaturesConfigurationJsonStorage requestedFeaturesConfigurationJsonStorage;
		/// <summary>
		/// Shared by all instances; every call goes through ?. so a null logger only silences
		/// logging.
		/// </summary>
		private static readonly IIdeaLogger logger = IdeaLoggerFactory.Create("IdeaLicence", LoggerCreationOptions.Default);

		/// <summary>
		/// Stores the three collaborators as given; none is checked for null, so a null one fails
		/// only when first dereferenced.
		/// </summary>
		public LicenseConfigurationStorage(ICrossProcessCommunication dispatcher, IAuthenticationXmlStorage authenticationXmlStorage, IRequestedFeaturesConfigurationJsonStorage requestedFeaturesConfigurationJsonStorage)
		{
			this.dispatcher = dispatcher;
			this.authenticationXmlStorage = authenticationXmlStorage;
			this.requestedFeaturesConfigurationJsonStorage = requestedFeaturesConfigurationJsonStorage;
		}

		/// <summary>
		/// Loads configuration of license plugin.
		/// </summary>
		public IConfigurationOptions LoadConfigurationOptions()
		{
			// Each call returns a new object built by Load, so changing its properties stores
			// nothing; persisting goes through the save methods.
			return Load();
		}

		/// <summary>
		/// Returns true when at least one of the nine module flags is set. Because the default set
		/// built by Load turns all nine on, an empty or unreadable store also yields true.
		/// </summary>
		public bool AnyFeauresSelected()
		{
			var options = Load();
			if (options.CEn || options.CEx || options.PEx || options.PEn || options.SEx || options.SEn || options.Trial || options.Edu || options.Deve)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Saves configuration of license plugin.
		/// </summary>
		public async Task SaveConfigurationAsync(Func<IConfigurationOptions, Task> optionsActionAsync)
		{
			// Loaded fresh rather than taken from earlier state, so the callback edits what
			// storage holds now.
			var settings = Load();
			// The clone, not the loaded object, is handed to the callback; settings stays
			// untouched as the baseline for the change test below.
			var backup = settings.Clone();
			// The copy constructor resets logging to off, so it is switched on here to log each
			// property the callback actually changes.
			backup.SetLoggingActive = true;

			await optionsActionAsync(backup);

			// Uses the overloaded operator, so this is a field-by-field comparison, not a
			// reference check. A callback that only reassigns current values leaves the two equal
			// and nothing is stored. SetLoggingActive is not compared, so turning it on above
			// never counts as a change.
			if (settings != backup)
			{
				logger?.Info($"Saving configuration: {backup}");

				// The nine module flags travel to storage in a separate Modules object, copied one
				// by one from the edited clone.
				var modules = new Modules();
				modules.CEx = backup.CEx;
				modules.CEn = backup.CEn;
				modules.PEx = backup.PEx;
				modules.PEn = backup.PEn;
				modules.SEx = backup.SEx;
				modules.SEn = backup.SEn;
				modules.Trial = backup.Trial;
				modules.Edu = backup.Edu;
				modules.Deve = backup.Deve;

				// Only the edited clone's values are passed; settings is used just for the
				// comparison.
				authenticationXmlStorage.StoreLicenseOptions(backup.Username, backup.Password, backup.SignedIn, backup.RememberUsername, backup.KeepSeatReserved, backup.ProxyUrl, backup.ProxyPort, backup.ProxyUsername, backup.ProxyPassword, modules);

				logger?.Info("Saved configuration");

				// inform all running instances about refresh of configuration
				dispatcher.SendAsync();
			}
			else
			{
				logger?.Info($"Configuration not changed: {backup}");
			}
		}

		/// <summary>
		/// Synchronous version of SaveConfigurationAsync. The same as usual async version in event when using a deadlock error is possible.
		/// </summary>
		public void SaveConfigurationAsyncAction(Action<IConfigurationOptions> optionsActionAsync)
		{
			// Same steps as SaveConfigurationAsync, but the callback runs synchronously and
			// nothing in this method is awaited.
			var settings = Load();
			var backup = settings.Clone();
			backup.SetLoggingActive = true;
			optionsActionAsync(backup);

			// Same value comparison as in the async version; an unchanged clone skips storage and
			// notification.
			if (settings != backup)
			{
				logger?.Info($"Saving configuration: {backup}");

				var modules = new Modules();
				modules.CEx = backup.CEx;
				modules.CEn = backup.CEn;
				modules.PEx = backup.PEx;
				modules.PEn = backup.PEn;
				modules.SEx = backup.SEx;
				modules.SEn = backup.SEn;
				modules.Trial = backup.Trial;
				modules.Edu = backup.Edu;
				modules.Deve = backup.Deve;

				authenticationXmlStorage.StoreLicenseOptions(backup.Username, backup.Password, backup.SignedIn, backup.RememberUsername, backup.KeepSeatReserved, backup.ProxyUrl, backup.ProxyPort, backup.ProxyUsername, backup.ProxyPassword, modules);

				logger?.Info("Saved configuration");

				// inform all running instances about refresh of configuration
				dispatcher.SendAsync();
				// Returning here keeps the "not changed" log line below for the unchanged path
				// only.
				return;
			}

			logger?.Info($"Configuration not changed: {backup}");
		}

		#region Private methods

		/// <summary>
		/// Maps the stored form onto a new ConfigurationOptions with logging off, so building it
		/// writes no change messages. When ProxySettings is null, UseProxy becomes false, the proxy
		/// strings null and the port 0. A port text of "8080" parses to 8080, while null or empty
		/// gives 0. A non-numeric port throws inside the try and so yields the whole default set.
		/// </summary>
		private ConfigurationOptions Load()
		{
			logger?.Info("Loading configuration");

			ConfigurationOptions options;
			try
			{
				var form = authenticationXmlStorage.LoadLicenseOptions();
				// A null form means nothing is stored; control falls through to the defaults.
				if (form != null)
				{
					// Passwords are decrypted here, so the options object holds them in plain
					// text; this class masks them only in its log output.
					options = new ConfigurationOptions
					{
						Username = form.UserCredentials.UserName,
						Password = PasswordProtection.Decrypt(form.UserCredentials.Password),
						UseProxy = form.ProxySettings != null && form.ProxySettings.UseProxy,
						ProxyUrl = form.ProxySettings != null ? form.ProxySettings.IpAddress : null,
						ProxyPort = form.ProxySettings != null && !string.IsNullOrEmpty(form.ProxySettings.Port) ? int.Parse(form.ProxySettings.Port) : 0,
						ProxyUsername = form.ProxySettings != null ? form.ProxySettings.UserName : null,
						ProxyPassword = form.ProxySettings != null ? PasswordProtection.Decrypt(form.ProxySettings.Password) : null,
						RememberUsername = form.RememberMe,
						KeepSeatReserved = form.KeepUserSignedIn,
						SignedIn = form.SignedIn,
						CEx = form.Modules.CEx,
						CEn = form.Modules.CEn,
						PEx = form.Modules.PEx,
						PEn = form.Modules.PEn,
						SEx = form.Modules.SEx,
						SEn = form.Modules.SEn,
						Deve = form.Modules.Deve,
						Edu = form.Modules.Edu,
						Trial = form.Modules.Trial
					};

					logger?.Info($"Configuration loaded: {options}");

					return options;
				}
			}
			catch (Exception e)
			{
				// Any exception while reading or mapping is logged, and the result is the same
				// default set as an empty store. This includes a null UserCredentials or Modules
				// on the form, or a failed port parse.
				logger?.Error("Loading configuration failed", e);
			}

			// Defaults: RememberUsername and KeepSeatReserved on, all nine module flags on.
			// Username, passwords and proxy strings stay null, ProxyPort 0, UseProxy and SignedIn
			// false.
			options = new ConfigurationOptions
			{
				RememberUsername = true,
				KeepSeatReserved = true,
				CEx = true,
				CEn = true,
				PEx = true,
				PEn = true,
				SEx = true,
				SEn = true,
				Deve = true,
				Edu = true,
				Trial = true
			};

			logger?.Info($"Default configuration loaded: {options}");

			return options;
		}

		#endregion Private methods

		/// <summary>
		/// Mutable options with value equality over every setting except SetLoggingActive. Each
		/// setter writes only on a real change and logs it only while that flag is on.
		/// </summary>
		private class ConfigurationOptions : IConfigurationOptions, IEquatable<ConfigurationOptions>
		{
			/// <summary>
			/// Not copied by the copy constructor and not part of Equals or GetHashCode.
			/// </summary>
			private bool setLoggingActive;
			private string username;
			private string password;
			private bool useProxy;
			private string proxyUrl;
			private int proxyPort;
			private string proxyUsername;
			private string proxyPassword;
			private bool rememberUsername;
			private bool keepSeatReserved;
			private bool signedIn;
			private bool cEx;
			private bool cEn;
			private bool pEx;
			private bool pEn;
			private bool sEx;
			private bool sEn;
			private bool deve;
			private bool edu;
			private bool trial;

			public ConfigurationOptions()
			{
				SetLoggingActive = false;
			}

			/// <summary>
			/// Copies each backing field directly, bypassing the logging setters, so cloning writes
			/// no log lines and the copy starts with logging off.
			/// </summary>
			public ConfigurationOptions(ConfigurationOptions source)
			{
				SetLoggingActive = false;
				username = source.username;
				password = source.password;
				useProxy = source.useProxy;
				proxyUrl = source.proxyUrl;
				proxyPort = source.proxyPort;
				proxyUsername = source.proxyUsername;
				proxyPassword = source.proxyPassword;
				rememberUsername = source.rememberUsername;
				keepSeatReserved = source.keepSeatReserved;
				signedIn = source.signedIn;
				cEn = source.cEn;
				cEx = source.cEx;
				pEx = source.pEx;
				pEn = source.pEn;
				sEx = source.sEx;
				sEn = source.sEn;
				deve = source.deve;
				edu = source.edu;
				trial = source.trial;
			}

			/// <summary>
			/// A separate static logger for the property-change messages, created the same way as
			/// the outer class's one.
			/// </summary>
			private static readonly IIdeaLogger logger = IdeaLoggerFactory.Create("IdeaLicence", LoggerCreationOptions.Default);

			public bool SetLoggingActive
			{
				get { return setLoggingActive; }
				set { setLoggingActive = value; }
			}

			/// <summary>
			/// Like every setter below, this assigns and logs only when the new value differs, so
			/// setting the current value again is silent. Strings are compared with !=, which for
			/// string is a value comparison.
			/// </summary>
			public string Username
			{
				get { return username; }
				set
				{
					if (username != value)
					{
						username = value;
						if (SetLoggingActive)
						{
							logger?.Info("Username changed to '" + value + "'");
						}
					}
				}
			}

			/// <summary>
			/// The logged value goes through HidePassword, so the password text never reaches the
			/// log.
			/// </summary>
			public string Password
			{
				get { return password; }
				set
				{
					if (password != value)
					{
						password = value;
						if (SetLoggingActive)
						{
							logger?.Info("Password changed to '" + HidePassword(value) + "'");
						}
					}
				}
			}

			public bool UseProxy
			{
				get { return useProxy; }
				set
				{
					if (useProxy != value)
					{
						useProxy = value;
						if (SetLoggingActive)
						{
							logger?.Info($"UseProxy changed to {value}");
						}
					}
				}
			}

			public string ProxyUrl
			{
				get { return proxyUrl; }
				set
				{
					if (proxyUrl != value)
					{
						proxyUrl = value;
						if (SetLoggingActive)
						{
							logger?.Info("ProxyUrl changed to '" + value + "'");
						}
					}
				}
			}

			public int ProxyPort
			{
				get { return proxyPort; }
				set
				{
					if (proxyPort != value)
					{
						proxyPort = value;
						if (SetLoggingActive)
						{
							logger?.Info($"ProxyPort changed to {value}");
						}
					}
				}
			}

			public string ProxyUsername
			{
				get { return proxyUsername; }
				set
				{
					if (proxyUsername != value)
					{
						proxyUsername = value;
						if (SetLoggingActive)
						{
							logger?.Info("ProxyUsername changed to '" + value + "'");
						}
					}
				}
			}

			/// <summary>
			/// Masked in the log the same way as Password.
			/// </summary>
			public string ProxyPassword
			{
				get { return proxyPassword; }
				set
				{
					if (proxyPassword != value)
					{
						proxyPassword = value;
						if (SetLoggingActive)
						{
							logger?.Info("ProxyPassword changed to '" + HidePassword(value) + "'");
						}
					}
				}
			}

			public bool RememberUsername
			{
				get { return rememberUsername; }
				set
				{
					if (rememberUsername != value)
					{
						rememberUsername = value;
						if (SetLoggingActive)
						{
							logger?.Info($"RememberUsername changed to {value}");
						}
					}
				}
			}

			public bool KeepSeatReserved
			{
				get { return keepSeatReserved; }
				set
				{
					if (keepSeatReserved != value)
					{
						keepSeatReserved = value;
						if (SetLoggingActive)
						{
							logger?.Info($"KeepSeatReserved changed to {value}");
						}
					}
				}
			}

			public bool SignedIn
			{
				get { return signedIn; }
				set
				{
					if (signedIn != value)
					{
						signedIn = value;
						if (SetLoggingActive)
						{
							logger?.Info($"SignedIn changed to {value}");
						}
					}
				}
			}

			public bool CEx
			{
				get { return cEx; }
				set
				{
					if (cEx != value)
					{
						cEx = value;
						if (SetLoggingActive)
						{
							logger?.Info($"CEx changed to {value}");
						}
					}
				}
			}

			public bool CEn
			{
				get { return cEn; }
				set
				{
					if (cEn != value)
					{
						cEn = value;
						if (SetLoggingActive)
						{
							logger?.Info($"CEn changed to {value}");
						}
					}
				}
			}

			public bool PEx
			{
				get { return pEx; }
				set
				{
					if (pEx != value)
					{
						pEx = value;
						if (SetLoggingActive)
						{
							logger?.Info($"PEx changed to {value}");
						}
					}
				}
			}

			public bool PEn
			{
				get { return pEn; }
				set
				{
					if (pEn != value)
					{
						pEn = value;
						if (SetLoggingActive)
						{
							logger?.Info($"PEn changed to {value}");
						}
					}
				}
			}

			public bool SEx
			{
				get { return sEx; }
				set
				{
					if (sEx != value)
					{
						sEx = value;
						if (SetLoggingActive)
						{
							logger?.Info($"SEx changed to {value}");
						}
					}
				}
			}

			public bool SEn
			{
				get { return sEn; }
				set
				{
					if (sEn != value)
					{
						sEn = value;
						if (SetLoggingActive)
						{
							logger?.Info($"SEn changed to {value}");
						}
					}
				}
			}

			public bool Deve
			{
				get { return deve; }
				set
				{
					if (deve != value)
					{
						deve = value;
						if (SetLoggingActive)
						{
							logger?.Info($"Deve changed to {value}");
						}
					}
				}
			}

			public bool Edu
			{
				get { return edu; }
				set
				{
					if (edu != value)
					{
						edu = value;
						if (SetLoggingActive)
						{
							logger?.Info($"Edu changed to {value}");
						}
					}
				}
			}

			public bool Trial
			{
				get { return trial; }
				set
				{
					if (trial != value)
					{
						trial = value;
						if (SetLoggingActive)
						{
							logger?.Info($"Trial changed to {value}");
						}
					}
				}
			}

			/// <summary>
			/// Both passwords pass through HidePassword, so the strings that Load and the save
			/// methods log show at most whether a password is present.
			/// </summary>
			public override string ToString()
			{
				return string.Format("Username: {0}, Password: {1}, UseProxy: {2}, ProxyUrl: {3}, ProxyPort: {4}, ProxyUsername: {5}, ProxyPassword: {6}, RememberUsername: {7}, KeepSeatReserved: {8}, SignedIn: {9}, CEx: {10}, CEn: {11}, PEx: {12}, PEn: {13}, SEx: {14}, SEn: {15}, Deve: {16}, Edu: {17}, Trial: {18}",
					new object[] { Username, HidePassword(Password), UseProxy, ProxyUrl, ProxyPort, ProxyUsername, HidePassword(ProxyPassword), RememberUsername, KeepSeatReserved, SignedIn, CEx, CEn, PEx, PEn, SEx, SEn, Deve, Edu, Trial });
			}

			public ConfigurationOptions Clone()
			{
				return new ConfigurationOptions(this);
			}

			/// <summary>
			/// Returns an empty string for null or empty input and six asterisks otherwise,
			/// whatever the length. A one-character and a forty-character password log identically.
			/// </summary>
			private string HidePassword(string text)
			{
				if (string.IsNullOrEmpty(text))
				{
					return "";
				}

				return "******";
			}

			/// <summary>
			/// The same reference, or two nulls, compare equal; exactly one null compares unequal;
			/// otherwise the field comparison in Equals decides. ReferenceEquals is used so these
			/// null checks do not re-enter this operator.
			/// </summary>
			public static bool operator ==(ConfigurationOptions left, ConfigurationOptions right)
			{
				if (ReferenceEquals(left, right))
				{
					return true;
				}

				if (ReferenceEquals(left, null))
				{
					return false;
				}

				if (ReferenceEquals(right, null))
				{
					return false;
				}

				return left.Equals(right);
			}

			/// <summary>
			/// Defined as the negation of == so the two operators can never disagree.
			/// </summary>
			public static bool operator !=(ConfigurationOptions left, ConfigurationOptions right)
			{
				return !(left == right);
			}

			/// <summary>
			/// string.Equals here is ordinal and case-sensitive and treats two nulls as equal. A
			/// username changed only in letter case therefore counts as a change and triggers a
			/// save. A null and an empty string compare unequal.
			/// </summary>
			public bool Equals(ConfigurationOptions other)
			{
				if (ReferenceEquals(null, other))
				{
					return false;
				}

				if (ReferenceEquals(this, other))
				{
					return true;
				}

				return string.Equals(Username, other.Username)
					&& string.Equals(Password, other.Password)
					&& UseProxy.Equals(other.UseProxy)
					&& string.Equals(ProxyUrl, other.ProxyUrl)
					&& ProxyPort.Equals(other.ProxyPort)
					&& string.Equals(ProxyUsername, other.ProxyUsername)
					&& string.Equals(ProxyPassword, other.ProxyPassword)
					&& RememberUsername.Equals(other.RememberUsername)
					&& KeepSeatReserved.Equals(other.KeepSeatReserved)
					&& SignedIn.Equals(other.SignedIn)
					&& CEn.Equals(other.CEn)
					&& CEx.Equals(other.CEx)
					&& SEx.Equals(other.SEx)
					&& SEn.Equals(other.SEn)
					&& PEx.Equals(other.PEx)
					&& PEn.Equals(other.PEn)
					&& Deve.Equals(other.Deve)
					&& Edu.Equals(other.Edu)
					&& Trial.Equals(other.Trial);
			}

			/// <summary>
			/// An argument of any other type becomes null through the as cast and compares unequal.
			/// </summary>
			public override bool Equals(object obj)
			{
				return Equals(obj as ConfigurationOptions);
			}

			/// <summary>
			/// Combines the same nineteen values that Equals compares, so equal objects always hash
			/// equally. The unchecked block lets the repeated multiply by 397 wrap around instead
			/// of throwing in a checked build. Example: with all strings null, all flags false and
			/// port 0 every step yields 0; with only Trial true the last step gives (0 * 397) ^ 1 =
			/// 1, since a true bool hashes to 1.
			/// </summary>
			public override int GetHashCode()
			{
				unchecked
				{
					int hashCode = Username != null ? Username.GetHashCode() : 0;
					hashCode = (hashCode * 397) ^ (Password != null ? Password.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ UseProxy.GetHashCode();
					hashCode = (hashCode * 397) ^ (ProxyUrl != null ? ProxyUrl.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ ProxyPort.GetHashCode();
					hashCode = (hashCode * 397) ^ (ProxyUsername != null ? ProxyUsername.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ (ProxyPassword != null ? ProxyPassword.GetHashCode() : 0);
					hashCode = (hashCode * 397) ^ RememberUsername.GetHashCode();
					hashCode = (hashCode * 397) ^ KeepSeatReserved.GetHashCode();
					hashCode = (hashCode * 397) ^ SignedIn.GetHashCode();
					hashCode = (hashCode * 397) ^ CEn.GetHashCode();
					hashCode = (hashCode * 397) ^ CEx.GetHashCode();
					hashCode = (hashCode * 397) ^ SEx.GetHashCode();
					hashCode = (hashCode * 397) ^ SEn.GetHashCode();
					hashCode = (hashCode * 397) ^ PEx.GetHashCode();
					hashCode = (hashCode * 397) ^ PEn.GetHashCode();
					hashCode = (hashCode * 397) ^ Deve.GetHashCode();
					hashCode = (hashCode * 397) ^ Edu.GetHashCode();
					hashCode = (hashCode * 397) ^ Trial.GetHashCode();
					return hashCode;
				}
			}
		}
	}
}
