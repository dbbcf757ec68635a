/*
 * Supplies localized text to the Telerik localization system by overriding GetStringOverride. The
 * key is hashed with Fnv1aHash, and a switch on the hash picks a candidate case.
 * SingletonHolder1013 then checks the key against a resource string before that case's holder
 * supplies the text. Keys that match no case keep the starting LabelHolder.LabelText value.
 */
using Telerik.Windows.Controls;

namespace Licensing
{
	internal sealed class ResourceLocalizationManager : LocalizationManager
	{
		public ResourceLocalizationManager()
		{
		}

		public override string GetStringOverride(string key)
		{
			string text = LabelHolder.LabelText;
			uint num = Fnv1aHash.ComputeHash(key);
			// Each case repeats the key check, so a different key that happens to share a hash
			// falls through with the starting text.
			switch (num)
			{
				case 436368147U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8459)))
					{
						text = LocalizedTextHolder.Invoke();
					}
					break;
				case 904951827U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8580)))
					{
						text = SingletonHolder0462.Invoke();
					}
					break;
				case 1022386847U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8658)))
					{
						text = Xyst.Invoke();
					}
					break;
				case 1094588023U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8545)))
					{
						text = SingletonHolder0422.Invoke();
					}
					break;
				case 1806563157U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8312)))
					{
						text = Abacus.Invoke();
					}
					break;
				case 2075231963U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8613)))
					{
						text = SingletonHolder048.Invoke();
					}
					break;
				case 2323082546U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8359)))
					{
						text = SharedHolder15.Invoke();
					}
					break;
				case 3117401198U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8430)))
					{
						text = SingletonHolder98.Invoke();
					}
					break;
				case 4013389611U:
					if (SingletonHolder1013.Invoke(key, ResourceStrings.Get(8498)))
					{
						text = Holder001.Invoke();
					}
					break;
			}
			// When Holder032 returns true for the chosen text, SingletonHolder047 produces the
			// result instead, given this manager and the original key.
			if (!Holder032.Invoke(text))
			{
				return text;
			}
			return SingletonHolder047.Invoke(this, key);
		}
	}
}
