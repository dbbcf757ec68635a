/*
 * Models a support-center tag as a name, a type and an optional URL, which the subclasses set
 * through these constructors; ToString and FormatForLogging turn tags into log text.
 */
using System.Collections.Generic;

namespace PrideZa.SupportCenterConnector
{
	public enum SupportCenterTagType
	{
		ProductFilter = 0,
		Category = 1,
		Search = 2,
		Label = 3,
		Specific = 4
	}


	public class SupportCenterTag
	{
		public SupportCenterTag()
		{
		}

		public SupportCenterTag(string tagName, SupportCenterTagType supportCenterTagTypeEnum)
		{
			Name = tagName;
			Type = supportCenterTagTypeEnum;
		}

		public SupportCenterTag(string tagName, SupportCenterTagType supportCenterTagTypeEnum, string specificUrl)
		{
			Name = tagName;
			Type = supportCenterTagTypeEnum;
			this.SpecificUrl = specificUrl;
		}

		public string Name { get; set; }
		public SupportCenterTagType Type { get; set; }

		public string SpecificUrl {  get; set; }

		public override string ToString()
		{
			// The enum prints as its member name, so a Category tag named Shoes gives
			// "Category:Shoes".
			return string.Format("{0}:{1}", this.Type, this.Name);
		}

		public static string FormatForLogging(List<SupportCenterTag> tags)
		{
			// A null list logs as empty text, and string.Join writes each tag through ToString
			// with ", " between them.
			if (tags == null)
			{
				return string.Empty;
			}

			return string.Join(", ", tags);
		}
	}
}
