/*
 * Parses license text into dated records and looks them up by name. The constructor splits the
 * text into entries and each entry into a name and a date. Names carrying the StringTable 30
 * prefix get the type from entry 21, others the type from entry 18; FindDate and FindExpiry then
 * search the list by name and type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Security.Cryptography;

namespace App
{
	sealed partial class LicenseParser
	{
		List<LicenseRecord> records;

		internal LicenseParser(string licenseText)
		{
			licenseText = licenseText ?? String.Empty;

			var culture = System.Globalization.CultureInfo.InvariantCulture;
			List = new List<LicenseRecord>();

			var decryptor = new StringDecryptor();

			var entries = licenseText.Split(new[] { StringTable.GetString(24) }, StringSplitOptions.RemoveEmptyEntries);

			for (int i = 0; i < entries.Length; i++)
			{
				var entry = entries[i];

				var parts = entry.Split(new[] { StringTable.GetString(27) }, StringSplitOptions.RemoveEmptyEntries);

				// Entries that do not split into exactly two parts, or whose date matches neither
				// decrypted format, are skipped without error.
				if (parts.Length == 2)
				{
					string name = parts[0], private_or_public = StringTable.GetString(18);

					if (name.StartsWith(StringTable.GetString(30)))
					{
						// The prefix is removed by dropping the first two characters of the name.
						name = name.Substring(2);
						private_or_public = StringTable.GetString(21);
					}

					string encoded = parts[1];
					var formats = new[] { decryptor.Decrypt(ParserDelegateCache.cachedFirstKey ?? (ParserDelegateCache.cachedFirstKey = new Func<byte[]>(ParserDelegateCache.Instance.GetFirstFormat)), 6, '\0'), decryptor.Decrypt(ParserDelegateCache.cachedSecondKey ?? (ParserDelegateCache.cachedSecondKey = new Func<byte[]>(ParserDelegateCache.Instance.GetSecondFormat)), 6, '\0') };

					if (DateTime.TryParseExact(encoded, formats, culture, System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime time))
					{
						// Each date is moved to the last millisecond of its day, so a parsed 00:00
						// becomes 23:59:59.999 on that same day.
						List.Add(new LicenseRecord
						{
							Name = name,
							Type = private_or_public,
							Date = time.AddDays(1d).AddMilliseconds(-1d)
						});
					}
				}
			}
		}

		internal DateTime? FindDate(string name) => FindDate(name, StringTable.GetString(18));
		internal DateTime? FindExpiry(string name) => FindDate(name, StringTable.GetString(21));

		DateTime? FindDate(string name, string private_or_public)
		{
			DateTime? result = null;
			// Find returns the first match, so when a name and type repeat, only the earlier
			// entry's date is seen.
			var record = List.Find(item
				=> item.Name == name
				&& item.Type == private_or_public);

			if (record != null)
				result = record.Date;

			return result;
		}

		internal List<LicenseRecord> List
		{
			get { return records; }
			set { records = value; }
		}

		[Serializable]
		internal sealed partial class ParserDelegateCache
		{
			public static Func<byte[]> cachedFirstKey;
			public static Func<byte[]> cachedSecondKey;
			public static readonly ParserDelegateCache Instance = new ParserDelegateCache();
		}
	}
}
