/*
 * Carries one free-text project note, with no change notification.
 */
namespace ZalveVan.ViewModels
{
    internal class ProjectNoteViewModel
	{
		public string Note { get; set; }
	}
}
