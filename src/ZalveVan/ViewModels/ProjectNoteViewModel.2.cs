/*
 * Holds a single note string; setting it raises no change notification.
 */
using Pelvilor.Common;

namespace ZalveVan.ViewModels
{
	internal sealed class ProjectNoteViewModel
	{
		private string note;

		public ProjectNoteViewModel()
		{
		}

		public string Note
		{
			get { return note; }
			set { note = value; }
		}
	}
}
