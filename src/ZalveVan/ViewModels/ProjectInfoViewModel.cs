/*
 * Edits the descriptive fields of a project and validates its name. The constructor reads every
 * existing project's name, upper-cased, so validation can reject duplicates regardless of case.
 * SetProject loads an existing project and locks its name, UpdateProject writes the fields back,
 * and Clear resets them for a new project. When a UserInfoViewModel is supplied, editing the date
 * through its property marks that view model's date type as user defined.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using PrideZa.Diagnostics;
using Pelvilor.Common;
using ZalveVan.Properties;

namespace ZalveVan.ViewModels
{
    internal sealed class ProjectInfoViewModel : ViewModelBase
    {
        public ProjectInfoViewModel(IProjectController projectController, IDialogService dialogService, bool useValidator = true, UserInfoViewModel userInfoViewModel = null)
        {
            this.useValidator = useValidator;
            this.userInfoViewModel = userInfoViewModel;

            // Name editing is enabled only after the names have been read. If reading fails, the
            // warning is logged, the message is shown when a dialog service is present, and
            // IsNameEnabled keeps its default of false.
            try
            {
                var projectsInfo = projectController.GetAllProjectsInfo();
                // Names are stored upper-cased so the duplicate check in ValidateProperty can
                // compare them with Name.ToUpper().
                existingProjectNames = projectsInfo.Select(p => p.Name.ToUpper()).ToArray();
                IsNameEnabled = true;
            }
            catch (Exception ex)
            {
                ideaLogger.LogWarning("Read projects info failed.", ex);
                dialogService?.ShowError(ex.Message, null);
            }
        }
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("zalvevan.projectinfoviewmodel");

        #region Properties

        public string Author
        {
            get => author;
            set
            {
                if (string.Equals(author, value, StringComparison.Ordinal))
                    return;

                Set(() => Author, ref author, value);
                RaisePropertyChanged(nameof(Author));
            }
        }

        public string BuildingSite
        {
            get => buildingSite;
            set
            {
                if (string.Equals(buildingSite, value, StringComparison.Ordinal))
                    return;

                Set(() => BuildingSite, ref buildingSite, value);
                RaisePropertyChanged(nameof(BuildingSite));
            }
        }

        public DateTime Date
        {
            get => date;
            set
            {
                if (date.Equals(value))
                    return;

                Set(() => Date, ref date, value);
                // Only a change made through this setter switches the supplied user info to a
                // user-defined date.
                if (userInfoViewModel != null)
                {
                    userInfoViewModel.TypeOfDate = TypeOfDate.UserDefined;
                }
                RaisePropertyChanged(nameof(Date));
            }
        }

        public string Description
        {
            get => description;
            set
            {
                if (string.Equals(description, value, StringComparison.Ordinal))
                    return;

                Set(() => Description, ref description, value);
                RaisePropertyChanged(nameof(Description));
            }
        }
        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;

                Set(() => Name, ref name, value);
                RaisePropertyChanged(nameof(Name));
            }
        }

        public string Number
        {
            get => number;
            set
            {
                if (string.Equals(number, value, StringComparison.Ordinal))
                    return;

                Set(() => Number, ref number, value);
                RaisePropertyChanged(nameof(Number));
            }
        }

        public bool IsNameEnabled
        {
            get => _isNameEnabled;
            set
            {
                if (_isNameEnabled == value)
                    return;

                _isNameEnabled = value;
                RaisePropertyChanged(nameof(IsNameEnabled));
            }
        }
        #endregion Properties

        #region Methods

        public void SetProject(IProject project)
        {
            // An existing project's name is locked; oldName records it so validation accepts the
            // unchanged name even though it is in existingProjectNames.
            IsNameEnabled = false;

            Name = oldName = project.Name;
            Author = project.Author;
            Number = project.Number;
            BuildingSite = project.BuildingSite;
            // Assigned to the field rather than to Date, so loading a project leaves the user
            // info's date type as it was and raises no Date change.
            date = project.Date;
            Description = project.Description;
        }

        /// <summary>
        /// Copies the current values onto the given project without running validation.
        /// </summary>
        public void UpdateProject(IProject project)
        {
            project.Name = Name;
            project.Author = Author;
            project.Number = Number;
            project.BuildingSite = BuildingSite;
            project.Date = Date;
            project.Description = Description;
        }

        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            // With the validator turned off, every property is reported valid.
            if (useValidator)
            {
                var validationMessage = string.Empty;
                // Only an action for Name is registered, so only Name can produce a message. The
                // checks run in order (empty, duplicate, invalid character), and the first failure
                // wins.
                Validator.GetEmpty()
                    .AddAction(() => Name, delegate
                        {
                            if (string.IsNullOrEmpty(Name))
                            {
                                validationMessage = Resources.ProjectNameEmptyError;
                                return;
                            }

                            // The match ignores case; for example, "Hall A" matches an existing
                            // "HALL A". A match is reported unless the name equals oldName. Either
                            // way, the character check is skipped.
                            if (existingProjectNames.Contains(Name.ToUpper()))
                            {
                                if (oldName != Name)
                                {     // project name already exists
                                    validationMessage = Resources.ProjectNameExistsError;
                                }
                                return;
                            }

                            // Characters not allowed in file names, such as '/', make the name
                            // invalid.
                            var chars = System.IO.Path.GetInvalidFileNameChars();
                            if (StringHelper.ContainsChar(Name, chars))
                            {   // invalid char
                                validationMessage = Resources.ProjectNameInvalidChar;
                            }
                        })
                    .TriggerActionOnProperty(propertyName);

                // An empty message means the name passed or was not checked, which gives null,
                // meaning no error.
                if (validationMessage != string.Empty)
                {
                    return new PropertyError { PropertyName = propertyName, Error = validationMessage };
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        internal void Clear()
        {
            // Empties every text field and sets Date to now through its setter, so a supplied user
            // info is switched to a user-defined date.
            Name = "";
            Author = "";
            Number = "";
            BuildingSite = "";
            Description = "";
            Date = DateTime.Now;
        }
        #endregion

        private string author;
        private string buildingSite;
        private DateTime date;
        private string description;
        /// <summary>
        /// Upper-cased names of all projects, read at construction; null if reading them failed.
        /// </summary>
        private IList<string> existingProjectNames;
        private bool _isNameEnabled;
        private string name;
        private string number;
        /// <summary>
        /// Name of the loaded project, set by SetProject. It is null for a new project, so any
        /// existing name counts as a duplicate.
        /// </summary>
        private string oldName;
        private bool useValidator;
        private UserInfoViewModel userInfoViewModel;
    }
}
