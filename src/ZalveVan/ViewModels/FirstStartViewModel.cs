/*
 * Backs a first-start settings form with a projects folder, an email-printing flag, a country-code
 * expansion flag and a steel material. The setters return early on an unchanged value, so no
 * notification fires for it. Validation checks only the projects folder. A folder command fills
 * that folder from a picker dialog.
 */
using System;
using System.IO;
using System.Windows.Input;
using Pelvilor.Common;
using Pelvilor.Common.Protection;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using ZalveVan.Properties;

namespace ZalveVan.ViewModels
{
	internal sealed class FirstStartViewModel : ViewModelBase
	{
        private bool expandCountryCodeByDefault;
		private bool printEmail;
		private string projectsDir;
		private SteelMaterial _brMaterial;

		public FirstStartViewModel(CountryCode countryCode, bool isHomeTabOnly)
		{
			printEmail = true;
			// The email option is shown only when the licence value for this key is a string equal
			// to the exact text below. A missing or non-string value hides it.
			var mode = Licensing.LicenseChecker.GetValue(879) as string;
			CanShowPrintEmail = mode != null && mode == "pelvilor";

			GetFolderCommand = new DelegateCommand(OnGetFolder);
			CountryCode = countryCode;
			IsHomeTabOnly = isHomeTabOnly;
		}

		public bool CanShowPrintEmail { get; }

		public CountryCode CountryCode { get; }

		public bool ExpandCountryCodeByDefault
		{
			get => expandCountryCodeByDefault;
			set
			{
				if (expandCountryCodeByDefault == value)
				{
					return;
				}

				Set(() => ExpandCountryCodeByDefault, ref expandCountryCodeByDefault, value);
				RaisePropertyChanged(() => ExpandCountryCodeByDefault);
			}
		}

		public ICommand GetFolderCommand { get; }

		public bool IsHomeTabOnly { get; }

		public bool PrintEmail
		{
			get => printEmail;
			set
			{
				if (printEmail == value)
				{
					return;
				}

				Set(() => PrintEmail, ref printEmail, value);
				RaisePropertyChanged(() => PrintEmail);
			}
		}

		public string ProjectsDir
		{
			get => projectsDir;
			set
			{
				// The comparison is ordinal, so a path that differs only in letter case counts as
				// a change.
				if (string.Equals(projectsDir, value, StringComparison.Ordinal))
				{
					return;
				}

				Set(() => ProjectsDir, ref projectsDir, value);
				RaisePropertyChanged(() => ProjectsDir);
			}
		}
		
		public SteelMaterial BrMaterial
		{
			get => _brMaterial;
			set
			{
				if (_brMaterial == value) 
					return;

				this.Set(nameof(BrMaterial), ref _brMaterial, value);
				RaisePropertyChanged(() => BrMaterial);
			}
		}

		protected override PropertyError ValidateProperty(string propertyName, int index = -1)
		{
			// This stays empty unless the folder check below writes a message. An empty message
			// means the method returns null, which signals no error.
			string validationMessage = string.Empty;

			Validator vAll = Validator.GetEmpty().AddAction(() => ProjectsDir, () =>
				{
					// A null or empty folder reports the empty-name message and skips the
					// character check.
					if (string.IsNullOrEmpty(ProjectsDir))
					{
						validationMessage = Resources.ProjectNameEmptyError;
						return;
					}

					// The folder text is tested against the characters that the platform rejects
					// in paths. Any one of them yields the invalid-character message.
					var invalidPathChars = Path.GetInvalidPathChars();
					if (StringHelper.ContainsChar(ProjectsDir, invalidPathChars))
					{
						validationMessage = Resources.ProjectsDirInvalidChar;
					}
				});

			vAll.TriggerActionOnProperty(propertyName);

			if (validationMessage?.Length != 0)
			{
				return new PropertyError { PropertyName = propertyName, Error = validationMessage };
			}

			return null;
		}

		private void OnGetFolder()
		{
			// A null result leaves the current folder unchanged. Any other path goes through the
			// setter, so it raises notifications and can be validated.
			string path = FileFolderDialogHelper.GetFolder(null);
			if (path != null)
			{
				ProjectsDir = path;
			}
		}
	}
}
