/*
 * View model state for a first-start settings screen: a projects folder, a surface treatment, a
 * print-email flag and whether the country code section starts expanded. The folder can be typed
 * or picked through GetFolderCommand, which routes the chosen path back through the ProjectsDir
 * setter. Validation covers only ProjectsDir. Whether the print-email option is shown depends on a
 * licence setting read once in the constructor.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Licensing;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Catalog.LogicalModel;
using Pelvilor.DataModel.Profiles;
using ZalveVan.Models;

namespace ZalveVan.ViewModels
{
    internal sealed class FirstStartViewModel : ViewModelBase
    {
        public bool CanShowPrintEmail { get; }

        public CountryCode CountryCode { get; }

        private bool _expandCountryCodeByDefault;

        public bool ExpandCountryCodeByDefault
        {
            get => _expandCountryCodeByDefault;
            set
            {
                // Returning early on an equal value means Set is called only for a real change.
                if (_expandCountryCodeByDefault == value)
                    return;

                Set(() => ExpandCountryCodeByDefault, ref _expandCountryCodeByDefault, value);
            }
        }

        public ICommand GetFolderCommand { get; }

        public bool IsHomeTabOnly { get; }

        private bool _printEmail = true;

        public bool PrintEmail
        {
            get => _printEmail;
            set
            {
                if (_printEmail == value)
                    return;

                Set(() => PrintEmail, ref _printEmail, value);
            }
        }

        private string _projectsDir;

        public string ProjectsDir
        {
            get => _projectsDir;
            set
            {
                // Ordinal comparison treats a case-only difference, such as "C:\p" versus "c:\p",
                // as a change and stores it.
                if (string.Equals(_projectsDir, value, StringComparison.Ordinal))
                    return;

                Set(() => ProjectsDir, ref _projectsDir, value);
            }
        }

        private SurfaceTreatment _surfaceTreatment;

        public SurfaceTreatment SurfaceTreatment
        {
            get => _surfaceTreatment;
            set
            {
                if (_surfaceTreatment == value)
                    return;

                Set(nameof(SurfaceTreatment), ref _surfaceTreatment, value);
            }
        }

        public FirstStartViewModel(CountryCode countryCode, bool isHomeTabOnly)
        {
            _printEmail = true;

            string urlString = Settings.GetFromLicence("urlChangeEmailPrint");
            // Only a licence value equal to "true" in any case, such as "TRUE", enables the
            // option; null, empty or "yes" leaves it false.
            CanShowPrintEmail = !string.IsNullOrEmpty(urlString) && urlString.ToLower() == "true";
            GetFolderCommand = new DelegateCommand(GetFolderClick);
            CountryCode = countryCode;
            IsHomeTabOnly = isHomeTabOnly;
        }
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            string errorText = String.Empty;

            // The whitespace check runs first, so "   " reports location_cannot_empty rather than
            // an invalid-character error.
            ValidateProperty(() => ProjectsDir, delegate
            {
                if (String.IsNullOrWhiteSpace(ProjectsDir))
                    errorText = MyTranslate.Do("location_cannot_empty");
                else if (ProjectsDir.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                    errorText = MyTranslate.Do("name_not_valid");
            }, propertyName);

            // For any property other than ProjectsDir, or a valid folder, errorText stays empty
            // and null is returned.
            if (!string.IsNullOrEmpty(errorText))
            {
                var err = new PropertyError();
                // The error holds the property name first and the translated message second.
                err.Add(propertyName);
                err.Add(errorText);
                return err;
            }

            return null;
        }

        private void GetFolderClick()
        {
            string location = FolderBrowserDialog.GetDirectoryName(LabelHolder.LabelText);
            // A null result from the dialog leaves the current ProjectsDir untouched.
            if(location != null)
                ProjectsDir = location;
        }
    }
}
