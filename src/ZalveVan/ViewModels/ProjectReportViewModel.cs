/*
 * Groups the user info, project info and optional current note that a project report is built
 * from; the three-argument constructor chains to the two-argument one, then sets the note.
 */
using System.Windows;

namespace ZalveVan.ViewModels
{
    internal class ProjectReportViewModel
	{
        public ProjectReportViewModel(UserInfoViewModel userInfoViewModel, ProjectInfoViewModel projectInfoViewModel)
		{
            this.UserInfoViewModel = userInfoViewModel; ;
            ProjectInfoViewModel = projectInfoViewModel;
		}

        public ProjectReportViewModel(UserInfoViewModel userInfoViewModel, ProjectInfoViewModel projectInfoViewModel, string currentNote) : this(userInfoViewModel, projectInfoViewModel)
		{
			CurrentNote = currentNote;
		}

        public UserInfoViewModel UserInfoViewModel { get; set; }

        public ProjectInfoViewModel ProjectInfoViewModel { get; set; }

		public Visibility VisibilityProjectInfo { get; internal set; } = Visibility.Visible;

		public string CurrentNote { get; set; }

        /// <summary>
        /// Unless set, this is Visibility's default value, Visible.
        /// </summary>
        public Visibility VisibilityNote { get; internal set; }
	}
}
