using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using SyneLin.LTools;
using PrideZa.Diagnostics;

namespace Licensing
{
	internal partial class LicenseConfig : IConfig
	{
		public int LType
		{
			get
			{
				return this.lType;
			}
			set
			{
				this.lType = value;
			}
		}

		public List<int> Disabled
		{
			get
			{
				return this.disabled;
			}
			set
			{
				this.disabled = value;
			}
		}

		public List<int> CModules
		{
			get
			{
				return this.cModules;
			}
			set
			{
				this.cModules = value;
			}
		}

		public bool UseCModules
		{
			get
			{
				return this.useCModules;
			}
			set
			{
				this.useCModules = value;
			}
		}

		public bool ShowDlg
		{
			get
			{
				return this.showDlg;
			}
			set
			{
				this.showDlg = value;
			}
		}

		public string Key
		{
			get
			{
				return this.key;
			}
			set
			{
				this.key = value;
			}
		}

		public string HaspKeyAddress
		{
			get
			{
				return this.haspKeyAddress;
			}
			set
			{
				this.haspKeyAddress = value;
			}
		}

		/// <summary>
		/// Defaults are type 0, empty lists, both flags off and no key. HaspKeyAddress is not set
		/// and stays null. The setters accept null lists as given.
		/// </summary>
		internal LicenseConfig()
		{
			this.lType = 0;
			this.disabled = new List<int>();
			this.cModules = new List<int>();
			this.useCModules = false;
			this.showDlg = false;
			this.key = null;
		}

		private int lType;

		private List<int> disabled;

		private List<int> cModules;

		private bool useCModules;

		private bool showDlg;

		private string key;

		private string haspKeyAddress;
	}

	internal static partial class LicenseValidator
	{
		internal static void Validate()
		{
			LicenseValidator.ValidationContext context = new LicenseValidator.ValidationContext();
			context.Decoder = new cf8d66c3fdedaeb7acd346c1dc9c5afda();
			string text = null;
			try
			{
				// Stays null if resolving the path throws; the recovery code in the catch block
				// depends on that.
				text = InstanceHolder039.cfad98320704b7eec5ca9fff27fd09667(InstanceHolder612.cfad98320704b7eec5ca9fff27fd09667(SharedHolder08.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder463.cfad98320704b7eec5ca9fff27fd09667())), context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.CertificateFileName ?? (LicenseValidator.ResourceStrings.CertificateFileName = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c6864cd5f72deb1cfa82df307b578b897)), 157, '\0'));
				// Both certificate objects are disposed by nested usings, even when one of the
				// checks below throws.
				using (X509Certificate x509Certificate = InstanceHolder553.cfad98320704b7eec5ca9fff27fd09667(text))
				{
					// A null certificate is treated as a failure, not skipped, so a missing or
					// unloadable file reaches the catch block like any other error.
					if (x509Certificate == null)
					{
						throw InstanceHolder29.cfad98320704b7eec5ca9fff27fd09667(context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.MissingCertificateMessage ?? (LicenseValidator.ResourceStrings.MissingCertificateMessage = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.cabdbddf388bdaa2840f970b14f506608)), 145, '\0'));
					}
					using (X509Certificate2 x509Certificate2 = InstanceHolder563.cfad98320704b7eec5ca9fff27fd09667(x509Certificate))
					{
						X509Chain x509Chain = InstanceHolder100.cfad98320704b7eec5ca9fff27fd09667();
						// The chain is configured before it is built: revocation excludes the
						// root, is checked offline only, has a one-minute timeout, and no
						// verification flags are relaxed.
						ServiceHolder07.cf0c90812bdad721b6a40083ca8b3499d(ServiceHolder66.cf0c90812bdad721b6a40083ca8b3499d(x509Chain), X509RevocationFlag.ExcludeRoot);
						InstanceHolder143.cf0c90812bdad721b6a40083ca8b3499d(ServiceHolder66.cf0c90812bdad721b6a40083ca8b3499d(x509Chain), X509RevocationMode.Offline);
						InstanceHolder42.cf0c90812bdad721b6a40083ca8b3499d(ServiceHolder66.cf0c90812bdad721b6a40083ca8b3499d(x509Chain), new TimeSpan(0, 1, 0));
						c0d87ed616d29a6c878230bfe7ae76292.cf0c90812bdad721b6a40083ca8b3499d(ServiceHolder66.cf0c90812bdad721b6a40083ca8b3499d(x509Chain), X509VerificationFlags.NoFlag);
						// A chain that fails to build aborts validation before the thumbprint is
						// compared.
						if (!InstanceHolder013.cf0c90812bdad721b6a40083ca8b3499d(x509Chain, x509Certificate2))
						{
							throw InstanceHolder503.cfad98320704b7eec5ca9fff27fd09667(context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.ChainValidationMessage ?? (LicenseValidator.ResourceStrings.ChainValidationMessage = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.cbc4710f501db5be78d790436946ff67a)), 34, '\0'));
						}
						// The thumbprint comparison uses the invariant culture and ignores case,
						// so hex digits in either case match.
						if (!SharedHolder30.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder126.cf0c90812bdad721b6a40083ca8b3499d(x509Certificate), context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.ThumbprintName ?? (LicenseValidator.ResourceStrings.ThumbprintName = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.cb33eb5fb7aabb20a07576625909031a3)), 211, '\0'), StringComparison.InvariantCultureIgnoreCase))
						{
							throw ServiceHolder54.cfad98320704b7eec5ca9fff27fd09667(context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.ThumbprintMismatchMessage ?? (LicenseValidator.ResourceStrings.ThumbprintMismatchMessage = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c204de3dc09d616502db7046ebc03d91a)), 177, '\0'));
						}
					}
				}
				// The native check runs only after the certificate passes, and a nonzero result
				// counts as failure.
				c03082eae2a07eb6c33d0af3ef93e476c result = cd6bfb3e3a1f7c250db32654a087d04a6.cd141b4a28a61ebbab53daa4bf7766007(text);
				bool flag = result != 0;
				if (flag)
				{
					// The numeric result is formatted into the message, so it appears in the
					// startup log.
					throw InstanceHolder29.cfad98320704b7eec5ca9fff27fd09667(InstanceHolder772.cfad98320704b7eec5ca9fff27fd09667(context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.ErrorCodeMessage ?? (LicenseValidator.ResourceStrings.ErrorCodeMessage = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c4321d38739fbb530170aa4c4c2a01611)), 213, '\0'), (int)result));
				}
			}
			catch (Exception ex)
			{
				InstanceHolder1023.cf0c90812bdad721b6a40083ca8b3499d(Logger, InstanceHolder1263.cfad98320704b7eec5ca9fff27fd09667(context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.StartupErrorMessage ?? (LicenseValidator.ResourceStrings.StartupErrorMessage = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c186e9fd5dc24a48e3ec2617b7aefdbdf)), 213, '\0'), ErrorMessageBuilder.cf0c90812bdad721b6a40083ca8b3499d(ex)), null);
				// Zero is stored when no path is known; minus one is stored when the file cannot
				// be read.
				int num = 0;
				// Each recovery step has its own catch, so a failure while reading the code does
				// not stop it from being stored, and neither step rethrows.
				try
				{
					// Guards against the path still being unset, so the file is not opened when
					// resolving the path failed.
					bool flag2 = !InstanceHolder073.cfad98320704b7eec5ca9fff27fd09667(text);
					if (flag2)
					{
						// Opened with FileShare.ReadWrite so other holders of the file do not
						// block this read.
						using (FileStream fileStream = InstanceHolder1184.cfad98320704b7eec5ca9fff27fd09667(text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
						{
							num = InstanceHolder1234.cfad98320704b7eec5ca9fff27fd09667(SharedHolder29.cf0c90812bdad721b6a40083ca8b3499d(new c19f6877ac461aac46f874630cef5cb83(), fileStream), 0);
						}
					}
				}
				catch (Exception ex2)
				{
					InstanceHolder076.cf0c90812bdad721b6a40083ca8b3499d(Logger, context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.FileReadErrorMessage ?? (LicenseValidator.ResourceStrings.FileReadErrorMessage = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.cd09dc3da2a9d6b0fe5898786e536515f)), 217, '\0'), ex2, null);
					num = -1;
				}
				try
				{
					UriBuilder uriBuilder = InstanceHolder283.cfad98320704b7eec5ca9fff27fd09667(ServiceHolder111.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder463.cfad98320704b7eec5ca9fff27fd09667()));
					// Only the first type accepted by MatchesTypeName is used. If none matches,
					// nothing is stored and no error is logged.
					IEnumerable<Type> enumerable = Enumerable.Where<Type>((IEnumerable<Type>)InstanceHolder48.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder1302.cfad98320704b7eec5ca9fff27fd09667(ServiceHolder99.cfad98320704b7eec5ca9fff27fd09667(InstanceHolder612.cfad98320704b7eec5ca9fff27fd09667(ServiceHolder67.cfad98320704b7eec5ca9fff27fd09667(InstanceHolder1263.cfad98320704b7eec5ca9fff27fd09667(ServiceHolder44.cf0c90812bdad721b6a40083ca8b3499d(uriBuilder), ServiceHolder134.cf0c90812bdad721b6a40083ca8b3499d(uriBuilder))))), global::Licensing.ResourceStrings.c4c187dda3d9676fbcd6f9d6cf5af44bc(1), context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.TypeFilterName ?? (LicenseValidator.ResourceStrings.TypeFilterName = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c7f00f5fae6f78a4f49ae14eb32baa0a8)), 0, '\0'))), new Func<Type, bool>(context.MatchesTypeName));
					bool flag3 = Enumerable.Any<Type>(enumerable);
					if (flag3)
					{
						object obj = InstanceHolder37.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder135.cf0c90812bdad721b6a40083ca8b3499d(Enumerable.First<Type>(enumerable), Evaluate(new Func<string>(context.GetTypeName))), null, null);
						// The code is written under the fixed key 876. If the property value is
						// not an IDictionary<int, object>, the cast yields null.
						InstanceHolder692.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder46.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder135.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder064.cf0c90812bdad721b6a40083ca8b3499d(obj), Evaluate(new Func<string>(context.GetPropertyName))), obj) as IDictionary<int, object>, 876, num);
					}
				}
				catch (Exception ex3)
				{
					InstanceHolder076.cf0c90812bdad721b6a40083ca8b3499d(Logger, context.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.ExceptionLogMessage ?? (LicenseValidator.ResourceStrings.ExceptionLogMessage = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c7e9de88c044d0fa4205b8b3ab7adf7f5)), 217, '\0'), ex3, null);
				}
			}
		}

		private static string Evaluate(Func<string> func)
		{
			return c08b5f493ab1b0104b2bace558a7862fc.cf0c90812bdad721b6a40083ca8b3499d(func);
		}

		private static IIdeaLogger Logger = ServiceHolder123.cfad98320704b7eec5ca9fff27fd09667(global::Licensing.ResourceStrings.c4c187dda3d9676fbcd6f9d6cf5af44bc(4), (LoggerCreationOptions)1);

		[Serializable]
		internal sealed partial class ResourceStrings
		{
			public ResourceStrings()
			{
			}

			public static readonly LicenseValidator.ResourceStrings Instance = c026b48c7251144bad3d8d7c33a15f403.cfad98320704b7eec5ca9fff27fd09667();

			/// <summary>
			/// Each delegate is created on first use and then reused. The decode calls share it
			/// through the null-coalescing assignment.
			/// </summary>
			public static Func<byte[]> CertificateFileName;

			public static Func<byte[]> MissingCertificateMessage;

			public static Func<byte[]> ChainValidationMessage;

			public static Func<byte[]> ThumbprintName;

			public static Func<byte[]> ThumbprintMismatchMessage;

			public static Func<byte[]> ErrorCodeMessage;

			public static Func<byte[]> StartupErrorMessage;

			public static Func<byte[]> FileReadErrorMessage;

			public static Func<byte[]> TypeFilterName;

			public static Func<byte[]> TypeNameFormat;

			public static Func<byte[]> AssemblyNameSource;

			public static Func<byte[]> DictionaryKeyName;

			public static Func<byte[]> ExceptionLogMessage;
		}

		/// <summary>
		/// Holds the decoder for the type filter and the reflection lookups. Validate must set
		/// Decoder before any of these methods run.
		/// </summary>
		private sealed class ValidationContext
		{
			public cf8d66c3fdedaeb7acd346c1dc9c5afda Decoder;

			public ValidationContext()
			{
			}

			internal bool MatchesTypeName(Type type)
			{
				string text = c0455e27e469bb644596606f7b5498d05.cf0c90812bdad721b6a40083ca8b3499d(SharedHolder44.cf0c90812bdad721b6a40083ca8b3499d(type));
				cf8d66c3fdedaeb7acd346c1dc9c5afda decoder = this.Decoder;
				Func<byte[]> func;
				if ((func = LicenseValidator.ResourceStrings.TypeNameFormat) == null)
				{
					func = (LicenseValidator.ResourceStrings.TypeNameFormat = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c5f3ce21d5914226db811282b0af9d129));
				}
				// Three single-character replacements are applied to the decoded text before it is
				// compared with the type's value.
				return ServiceHolder36.cf0c90812bdad721b6a40083ca8b3499d(text, c0455e27e469bb644596606f7b5498d05.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder119.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder119.cf0c90812bdad721b6a40083ca8b3499d(InstanceHolder119.cf0c90812bdad721b6a40083ca8b3499d(decoder.c0b87a574f4fc1a974f77413ff40b168b(func, 3, '\0'), 'x', 'D'), 'y', 'E'), 't', 'm')));
			}

			internal string GetTypeName()
			{
				cf8d66c3fdedaeb7acd346c1dc9c5afda decoder = this.Decoder;
				Func<byte[]> func;
				if ((func = LicenseValidator.ResourceStrings.AssemblyNameSource) == null)
				{
					func = (LicenseValidator.ResourceStrings.AssemblyNameSource = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c7122fdd5b9213881e612481a5d63d0f5));
				}
				return decoder.c0b87a574f4fc1a974f77413ff40b168b(func, 1, '\0');
			}

			internal string GetPropertyName()
			{
				return this.Decoder.c0b87a574f4fc1a974f77413ff40b168b(LicenseValidator.ResourceStrings.DictionaryKeyName ?? (LicenseValidator.ResourceStrings.DictionaryKeyName = new Func<byte[]>(LicenseValidator.ResourceStrings.Instance.c11617ac27d3c636a994ce1e7b7d0368a)), 1, '\0');
			}
		}
	}
}
