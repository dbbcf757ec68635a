/*
 * Wraps an IProjectItem for display and exposes its info fields as read-only text; each getter
 * reads the item again on every call.
 */
using System.Globalization;
using Pelvilor.Common;

namespace ZalveVan.ViewModels
{
	internal sealed class ProjectItemViewModel
	{
		private readonly IProjectItem item;

		public ProjectItemViewModel(IProjectItem item)
		{
			this.item = item;
		}

		public IProjectItem Item
		{
			get { return item; }
		}

		public string CreatedDate
		{
			get
			{
				var date = item.Info.CreatedDate;
				// Formatted with the current culture, so the same date reads differently from one
				// locale to another.
				return date.ToString(CultureInfo.CurrentCulture);
			}
		}

		public string Description
		{
			get { return item.Info.Description; }
		}

		public string FileName
		{
			get { return item.GetFileName(); }
		}

		public string ModifiedDate
		{
			get
			{
				var date = item.Info.ModifiedDate;
				return date.ToString(CultureInfo.CurrentCulture);
			}
		}

		public string Name
		{
			get { return item.Info.Name; }
		}

		public string Type
		{
			get { return item.Info.Type.ToString(); }
		}
	}
}
