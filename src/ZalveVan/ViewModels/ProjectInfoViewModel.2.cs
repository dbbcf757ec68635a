/*
 * Holds project details edited in a form. The constructor collects the upper-cased names of
 * existing projects. LoadProject copies an existing project's fields in and locks the name, and
 * BindProject writes the edited fields back to a project. ValidateProperty reports a Name that is
 * empty, duplicates another project's name, or contains characters that are invalid in file names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.Common;

namespace ZalveVan.ViewModels
{
	internal sealed class ProjectInfoViewModel : ViewModelBase
	{
		private static readonly PrideZa.Diagnostics.IIdeaLogger logger = PrideZa.Diagnostics.IdeaLogger.CreateForClass<ProjectInfoViewModel>();

		private string author;
		private string buildingSite;
		private DateTime date;
		private string description;
		/// <summary>
		/// Upper-cased with the invariant culture, so the duplicate check in ValidateProperty
		/// ignores case.
		/// </summary>
		private IList<string> existingProjectNames;
		private bool isNameEnabled;
		private string name;
		private string number;
		/// <summary>
		/// Name of the project given to LoadProject, so that the project's own name is not reported
		/// as a duplicate; stays null for a new project.
		/// </summary>
		private string originalName;

		public ProjectInfoViewModel(IProjectController projectController, IDialogService dialogService)
		{
			try
			{
				var projects = projectController.GetProjects();
				existingProjectNames = projects
					.Select(project => project.Name.ToUpperInvariant())
					.ToArray();

				// Name editing is enabled only after the name list was read; if reading throws,
				// IsNameEnabled keeps its default of false.
				IsNameEnabled = true;
			}
			catch (Exception exception)
			{
				// The failure is logged and shown rather than rethrown, so construction still
				// completes; the dialog is skipped when dialogService is null.
				logger.Error("Initialization failed.", exception);

				if (dialogService != null)
				{
					dialogService.ShowError(exception.Message, "Error");
				}
			}
		}

		public string Author
		{
			get { return author; }
			set
			{
				// Ordinal comparison, so a change of letter case alone counts as a change.
				if (string.Equals(author, value, StringComparison.Ordinal))
				{
					return;
				}

				Set(() => Author, ref author, value);
				RaisePropertyChanged(nameof(Author));
			}
		}

		public string BuildingSite
		{
			get { return buildingSite; }
			set
			{
				if (string.Equals(buildingSite, value, StringComparison.Ordinal))
				{
					return;
				}

				Set(() => BuildingSite, ref buildingSite, value);
				RaisePropertyChanged(nameof(BuildingSite));
			}
		}

		public DateTime Date
		{
			get { return date; }
			set
			{
				if (date == value)
				{
					return;
				}

				Set(() => Date, ref date, value);
				RaisePropertyChanged(nameof(Date));
			}
		}

		public string Description
		{
			get { return description; }
			set
			{
				if (string.Equals(description, value, StringComparison.Ordinal))
				{
					return;
				}

				Set(() => Description, ref description, value);
				RaisePropertyChanged(nameof(Description));
			}
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (string.Equals(name, value, StringComparison.Ordinal))
				{
					return;
				}

				Set(() => Name, ref name, value);
				RaisePropertyChanged(nameof(Name));
			}
		}

		public string Number
		{
			get { return number; }
			set
			{
				if (string.Equals(number, value, StringComparison.Ordinal))
				{
					return;
				}

				Set(() => Number, ref number, value);
				RaisePropertyChanged(nameof(Number));
			}
		}

		public bool IsNameEnabled
		{
			get { return isNameEnabled; }
			private set
			{
				if (isNameEnabled == value)
				{
					return;
				}

				isNameEnabled = value;
				RaisePropertyChanged(nameof(IsNameEnabled));
			}
		}

		public void LoadProject(IProject project)
		{
			// A loaded project keeps its name; only the other fields stay editable.
			IsNameEnabled = false;

			// originalName is captured together with Name, so validation accepts the project's own
			// name.
			Name = originalName = project.Name;
			Author = project.Author;
			BuildingSite = project.BuildingSite;
			Date = project.Date;
			Description = project.Description;
			Number = project.Number;
		}

		public void BindProject(IProject project)
		{
			// Name is not written back; the project's name is only read in LoadProject.
			project.SetAuthor(Author);
			project.SetBuildingSite(BuildingSite);
			project.SetDate(Date);
			project.SetDescription(Description);
			project.SetNumber(Number);
		}

		protected override PropertyError ValidateProperty(string propertyName, int index = -1)
		{
			// Empty means no error; the check passed to ValidateBindableProperty replaces it with
			// a resource message.
			string error = string.Empty;
			ValidateBindableProperty(() => Name, () =>
			{
				if (string.IsNullOrWhiteSpace(Name))
				{
					error = UiResources.ProjectNameIsEmpty;
					return;
				}

				// Example: with an existing project "Alpha" loaded, Name "ALPHA" matches the
				// upper-cased list, but originalName "Alpha" differs ordinally, so it is reported
				// as already existing.
				if (existingProjectNames.Contains(Name.ToUpperInvariant()))
				{
					if (originalName != Name)
					{
						error = UiResources.ProjectAlreadyExists;
					}
				}
				else
				{
					// The invalid-character check runs only when the name does not match an
					// existing name.
					var invalidChars = System.IO.Path.GetInvalidFileNameChars();
					if (Name.IndexOfAny(invalidChars) >= 0)
					{
						error = UiResources.ProjectHasInvalidChars;
					}
				}
			}, propertyName);

			// Returns a PropertyError for the validated property, or null when no check failed.
			if (error != string.Empty)
			{
				var result = new PropertyError();
				result.PropertyName = propertyName;
				result.Error = error;
				return result;
			}

			return null;
		}
	}
}
