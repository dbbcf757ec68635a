/*
 * View model for naming a project item. It captures a name and a description, exposes the current
 * project directory, and validates the name. The name must not be empty, must not match an
 * existing item name, and must not contain characters invalid in file names. The constructor takes
 * a one-time, upper-cased snapshot of existing names from the project controller, so items added
 * later are not seen. Name and Description store values through the base Set helper and then raise
 * PropertyChanged. ValidateProperty returns a PropertyError carrying the first failed rule's
 * message, or null when the rule passes.
 */
using Pelvilor.Common;
using Pelvilor.Resources;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// Project item view model.
    /// </summary>
    internal class ProjectItemViewModel : ViewModelBase
    {
        /// <summary>
        /// The description.
        /// </summary>
        private string description;
        
        /// <summary>
        /// The name.
        /// </summary>
        private string name;

        /// <summary>
        /// The project names.
        /// </summary>
        private IList<string> existingProjectItemNames;
        /// <summary>
        /// Backing field for CurrentProjectDir; it stays null when no project is available.
        /// </summary>
        private string dir;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectItemViewModel"/> class.
        /// </summary>
        /// <param name="projectController">The project controller.</param>
        public ProjectItemViewModel(IProjectController projectController = null)
        {
            // Without a controller or a project, dir and existingProjectItemNames stay null, and
            // validation then skips the duplicate-name check.
            if( projectController?.Project != null )
            {
                CurrentProjectDir = projectController.Project.Dir;
                ProjectItemsCollection projectItems = projectController.Project.GetProjectItems();
                // Names are upper-cased here and Name is upper-cased in ValidateProperty, so
                // "Beam" and "BEAM" count as the same name.
                existingProjectItemNames = projectItems
                    .Select(i => i.Info.Name.ToUpper())
                    .ToArray();
            }
        }

        /// <summary>
        /// Gets the current project directory.
        /// </summary>
        /// <value>The current project directory.</value>
        public string CurrentProjectDir
        {
            get
            {
                return dir;
            }

            private set
            {
                // Ordinal comparison means any change, including one only in letter case, updates
                // the field and raises a notification.
                if( string.Equals(dir, value, System.StringComparison.Ordinal) )
                {
                    return;
                }

                dir = value;
                RaisePropertyChanged(nameof(CurrentProjectDir));
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                // An unchanged value returns early with no notification; otherwise the base Set
                // helper stores it and PropertyChanged is raised explicitly afterwards.
                if( string.Equals(description, value, System.StringComparison.Ordinal) )
                {
                    return;
                }

                this.Set(() => this.Description, ref this.description, value);
                RaisePropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                // Same rule as Description: an ordinal match returns early before Set is called.
                if( string.Equals(name, value, System.StringComparison.Ordinal) )
                {
                    return;
                }
                
                this.Set(() => this.Name, ref this.name, value);
                RaisePropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Validates the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="index">The index.</param>
        /// <returns>The <see cref="PropertyError" />.</returns>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            // Only the Name rule writes this message; if it stays empty, the method returns null.
            string validationMessage = string.Empty;

            Validator.GetEmpty()
                .AddAction(() => Name, () =>
                {
                    // The rules run in order and return at the first failure, so an empty name
                    // reports only the empty-name message.
                    if( string.IsNullOrEmpty(Name) )
                    {
                        validationMessage = Pelvilor.Resources.Properties.Resources.FileNameEmptyError;
                        return;
                    }

                    // Skipped when no existing names were loaded; the comparison uses upper case
                    // to match the snapshot built in the constructor.
                    if( existingProjectItemNames != null && existingProjectItemNames.Contains(Name.ToUpper()) )
                    {
                        validationMessage = Pelvilor.Resources.Properties.Resources.ProjectItemNameExistsError;
                        return;
                    }
                    
                    // Any character listed by Path.GetInvalidFileNameChars, such as '/', makes the
                    // name invalid.
                    char[] chars = Path.GetInvalidFileNameChars();
                    if( StringHelper.ContainsChar(Name, chars) )
                    {
                        validationMessage = Pelvilor.Resources.Properties.Resources.FileNameInvalidChar;
                    }
                    
                    return;
                })
                .TriggerActionOnProperty(propertyName);

            if( validationMessage != string.Empty )
            {
                // The error is reported against the property name that was passed in for
                // validation.
                return new PropertyError { PropertyName = propertyName, Error = validationMessage };
            }

            return null;
        }
    }
}
