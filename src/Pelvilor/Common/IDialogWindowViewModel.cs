namespace Pelvilor.Common
{
	/// <summary>
	/// Common interface for dialog windows in Pelvilor application. To be used in ShowDialogWindow from IDialogService
	/// </summary>
	public interface IDialogWindowViewModel
	{
		/// <summary>
		/// Caption shown in the dialog window.
		/// </summary>
		string Title { get; }

		/// <summary>
		/// Called when the dialog opens, with the data passed to ShowDialogWindow.
		/// </summary>
		void OnOpen(object data);
		object GetResult();
	}
}
