/*
 * Drives a dialog that notes a user combination will be used. The only result is whether the user
 * asked not to be shown it again.
 */
using Prism.Mvvm;
using Pelvilor.Common;

namespace ZalveVan.Views
{
	public class UserCombinationWillBeUsedViewModel : BindableBase, IDialogWindowViewModel
	{
		public UserCombinationWillBeUsedViewModel()
		{
		}

		/// <summary>
		/// The title is read from localized resources on each access.
		/// </summary>
		public string Title => ZalveVan.Properties.Resources.CombiUserDialog;

		private bool _hasErrors;
		public bool HasErrors
		{
			get => _hasErrors;
			private set
			{
				if (_hasErrors == value)
					return;
				_hasErrors = value;
				RaisePropertyChanged(nameof(HasErrors));
			}
		}

		private bool _doNotShowNextTime;
		public bool DoNotShowNextTime
		{
			get => _doNotShowNextTime;
			set
			{
				if (_doNotShowNextTime == value)
					return;
				_doNotShowNextTime = value;
				RaisePropertyChanged(nameof(DoNotShowNextTime));
			}
		}

		/// <summary>
		/// This returns the checkbox state as a boxed bool for the caller to store.
		/// </summary>
		public object GetResult()
		{
			return DoNotShowNextTime;
		}

		/// <summary>
		/// Opening the dialog needs no incoming data, so the argument is ignored.
		/// </summary>
		public void OnOpen(object data)
		{
		}
	}
}
