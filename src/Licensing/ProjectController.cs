/*
 * Keeps one current project, a directory of ".prfitem" zip archives, and creates, opens, saves and
 * removes its items. Creating or opening a project sets Project, and opening or closing raises the
 * matching event; item and project operations then work against that Project. Saving an item
 * writes its info and data (and a cross-section model when present) as files in the item's working
 * directory and zips them into the item's FilePath. Reading goes the other way: the info entry
 * picks the concrete item type by product category, and that item's ItemDataType then decides how
 * the data entry is deserialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Pelvilor.Common;
using Pelvilor.Resources;
using ZalveVan.ViewModels;
using ZalveVan.Views;
using ZalveVan.Project.ProjectItems;
using PrideZa.Diagnostics;
using ZalveVan.Diagnostics;

namespace Licensing
{
    /// <summary>
    /// Implements IProjectController on top of the file system, zip archives and the recent-files
    /// list passed to the constructor.
    /// </summary>
    public sealed class ProjectController : IProjectController
    {
        private readonly IRecentFilesManager _recentFilesManager;
        private readonly IApplicationSettings _applicationSettings;
        /// <summary>
        /// Shared by every instance; ProjectFromPath uses it to log item files that fail to load,
        /// then skips them.
        /// </summary>
        private static readonly IIdeaLogger _logger = IdeaLoggerFactory.CreateLogger(nameof(ProjectController), default(LoggerCreationOptions));

        #region Constructors

        public ProjectController(IApplicationSettings appsettings, IRecentFilesManager recentFilesManager)
        {

            _applicationSettings = appsettings;
            _recentFilesManager = recentFilesManager;
        }

        #endregion

        /// <summary>
        /// Zip entry names; SaveItem writes these names and ReadProjectInfo and ReadExtraFiles read
        /// them, so all three must agree.
        /// </summary>
        private const string ItemDataFile = "project-item.data";
        private const string ItemInfoFile = "project-item.info";

        #region IProjectController

        public event EventHandler ProjectClosed;

        public event EventHandler ProjectOpened;

        /// <summary>
        /// Null until a project is created or opened, and reset to null by CloseProject.
        /// </summary>
        public IProject Project { get; set;}
        #endregion

        #region IProject

        /// <summary>
        /// Throws if the item is null or no project is open. The item joins Project.Items before
        /// saving, so if SaveItem throws, the item stays in the collection unsaved.
        /// </summary>
        public void AddToProject(IProjectItem item, bool save)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (Project == null)
            {
                throw new InvalidOperationException("There's no project to add item to. Did you already create or open a project?");
            }
            Project.Items.Add(item);
     
            if (save)
            {
                SaveItem(item);
            }
        }


        /// <summary>
        /// Replaces the current Project without saving it and without raising ProjectOpened.
        /// </summary>
        public IProject CreateProject(string dir, string name)
        {
            Project = new ZalveVan.Project.Project(dir, name);
            return Project;
        }

        /// <summary>
        /// On OK, creates the project under the default projects path using the entered name,
        /// copies the dialog fields into it and writes it to disk. On cancel, returns null and
        /// leaves Project as it was.
        /// </summary>
        public IProject CreateProjectUI()
        {
            ProjectInfoViewModel viewModel = new(this);
            viewModel.CreationDate = DateTime.Now;
            DialogWindow dialogWindow = new(true) { Title = Resources.NewProject, MessageBoxButton = MessageBoxButton.OKCancel };
            ProjectInfoView view = new() { DataContext = viewModel };
            dialogWindow.Content = view;
            if (dialogWindow.ShowDialog() is true)
            {
                IProject project = CreateProject(_applicationSettings.DefaultProjectsPath, viewModel.ProjectName);
                viewModel.BindProject(project);
                SaveProject();
                return project;
            }
            return null;
        }

        /// <summary>
        /// Leaves Project unchanged and returns an empty list if the projects path is missing. Each
        /// immediate subdirectory holding at least one ".prfitem" file yields one project; with
        /// files "a.prfitem" and "b.prfitem" the project's FilePath is whichever GetFiles lists
        /// first, and both files become its items.
        /// </summary>
        public IList<IProject> GetAllProjectsInfo()
        {
            List<IProject> projects = new List<IProject>();
            if (!Directory.Exists(_applicationSettings.DefaultProjectsPath))
            {
                return projects;
            }
            string[] directories = Directory.GetDirectories(_applicationSettings.DefaultProjectsPath);
            for (int i = 0; i < directories.Length; i++)
            {
                string projectFilePath = Directory.GetFiles(directories[i], "*.prfitem", SearchOption.TopDirectoryOnly).FirstOrDefault();
                if (projectFilePath != null)
                {
                    IProject project = ProjectFromPath(projectFilePath);
                    projects.Add(project);
                }
            }
            return projects;
        }
                    
        public string GetProjectItemPath(IProjectItem item)
        {
            if (Project == null)
            {
                throw new InvalidOperationException("There's no project to add item to. Did you already create or open a project?");
            }
            // FilePathRelative is resolved against the current project's directory, not the item's
            // own location.
            return Path.Combine(Project.ProjectDirectory, item.FilePathRelative);
        }

        /// <summary>
        /// FileVersion 1 is what SaveItem writes, so a higher value means the file came from a
        /// newer application version; the warning shows the file's and the running version.
        /// </summary>
        public IProjectItem OpenItem(string path)
        {
            ProjectInfo Info = ReadProjectInfo(path);
            var versionDialogResult = true;
            if (Info.FileVersion > 1)
            {
                string currentVersion = new PelvilorWindowsInformationGetter().GetApplicationVersion().ToString();
                MessageBoxResult dialogResult = MessageBox.Show(string.Format(Resources.M_FileVersionIsHigher, Info.ApplicationVersion, currentVersion),
                    Resources.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                if (versionDialogResult == false)
                {
                    return null;
                }
            }

            // The item must be created first because only the concrete type knows ItemDataType,
            // which the data entry needs in order to be deserialized.
            ProjectItemBase item = CreateItem(Info, path);
            item.ItemData = ReadExtraFiles(path, item.ItemDataType);
            item.Initialize();

            // The entry is stored under the product category name; with no recent-files manager
            // this step is skipped.
            _recentFilesManager?.AddOrUpdateItem(path, Info.ProductCategory.ToString());
            return item;
        }

        /// <summary>
        /// Builds and initializes an item the same way as OpenItem, but with no version warning and
        /// no recent-files entry.
        /// </summary>
        public IProjectItem CreateItemFromPath(string path)
        {
            ProjectItemBase item = CreateItem(ReadProjectInfo(path), path);
            item.ItemData = ReadExtraFiles(path, item.ItemDataType);
            item.Initialize();
            return item;
        }

        /// <summary>
        /// A null project falls back to the current one; if both are null nothing happens. The
        /// archive is deleted only when removePermanently is true and the file exists.
        /// </summary>
        public void RemoveFromProject(IProject project, IProjectItem projectItem, bool removePermanently = true)
        {
            if (project == null)
            {
                project = Project;
            }

            if (project != null)
            {
                project.Items.Remove(projectItem);
                if (removePermanently && File.Exists(projectItem.FilePath))
                {
                    File.Delete(projectItem.FilePath);
                }
            }
        }

        public void SaveItem(IProjectItem item)
        {
            // Metadata is stamped before the info file is written so the archive carries the
            // current time and application version.
            item.ProjectInfo.LastModified = DateTime.Now;
            
            var svi               = new ZalveVan.Diagnostics.PelvilorWindowsInformationGetter();
            item.ProjectInfo.ApplicationVersion = svi.GetApplicationVersion().ToString();
            item.ProjectInfo.FileVersion = 1;

            if (item.CrossSectionModel != null)
            {
                // Records the cross-section model's full type name in the info, or null when there
                // is no model.
                item.ProjectInfo.CrossSectionType = item.CrossSectionModel.GetType().AssemblyQualifiedName;
            }
            else
            {
                item.ProjectInfo.CrossSectionType = null;
            }

            // Info and data are written as loose files in the working directory first, because the
            // zip is built from file paths.
            string infoPath = Path.Combine(item.WorkingDirectory, ItemInfoFile);
            FileWriter.Save(infoPath, item.ProjectInfo, item.ProjectInfo.GetType());
            string dataPath = Path.Combine(item.WorkingDirectory, ItemDataFile);
            FileWriter.Save(dataPath, item.ItemData, item.ItemData.GetType());

            List<string> files = new List<string> { infoPath, dataPath };
            if (item.CrossSectionModel != null)
            {
                item.ProjectInfo.CrossSectionType = item.CrossSectionModel.GetType().AssemblyQualifiedName;
                string crossSectionPath = Path.Combine(item.WorkingDirectory, "cross-section.data");
                FileWriter.Save(crossSectionPath, item.CrossSectionModel, item.CrossSectionModel.GetType());
                files.Add(crossSectionPath);
            }

            string filePath = item.FilePath;
            // The archive at FilePath is rebuilt from the listed files, then recorded in recent
            // files under its product category.
            ZipWriter.Create(files, filePath, 6);
            _recentFilesManager.AddOrUpdateItem(filePath, item.ProjectInfo.ProductCategory.ToString());
        }

        /// <summary>
        /// Requires an open Project; creates its directory if missing, then serializes the project
        /// to its FilePath.
        /// </summary>
        public void SaveProject()
        {
            if (!Directory.Exists(Project.ProjectDirectory))
            {
                Directory.CreateDirectory(Project.ProjectDirectory);
            }

            FileWriter.Save(Project.FilePath, Project, Project.GetType());
        }

        /// <summary>
        /// Loads the current project into the dialog; only on OK are the edits written back and
        /// saved, so cancel leaves the project untouched.
        /// </summary>
        public void ShowProjectInfoUI()
        {
            ProjectInfoViewModel viewModel = new(this);
            viewModel.LoadProject(Project);
            DialogWindow dialogWindow = new(true) { Title = Resources.ProjectInfo, MessageBoxButton = MessageBoxButton.OKCancel };
            ProjectInfoView view = new() { DataContext = viewModel };
            dialogWindow.Content = view;
            if (dialogWindow.ShowDialog() is true)
            {
                viewModel.BindProject(Project);
                SaveProject();
            } 
        }

        #endregion

        #region IProjectController

        public void CloseProject()
        {
            Project = null;
            // Project is cleared before the event fires, so handlers see no open project.
            ProjectClosed?.Invoke(this, EventArgs.Empty);
        }

        public void OpenProject(string path)
        { 
                // If ProjectFromPath throws, Project keeps its old value and no event fires.
                Project = ProjectFromPath(path);
                ProjectOpened?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Opens the archive, reads only the info entry and disposes the reader in finally, even
        /// when reading fails. FilePath is set to the bare file name, e.g. "C:\P\beam.prfitem"
        /// gives "beam".
        /// </summary>
        private static ProjectInfo ReadProjectInfo(string path)
        {
            var zip = new ZipReader(path);
            try
            {
                using Stream stream = zip.GetStream(ItemInfoFile);
                ProjectInfo info = FileReader.ReadFromStream<ProjectInfo>(stream);
                info.FilePath = Path.GetFileNameWithoutExtension(path);
                return info;
            }finally {
              if (zip != null){zip.Dispose();}
            }

        }

        /// <summary>
        /// Reads the data entry of the archive as the given type; the reader is disposed in
        /// finally.
        /// </summary>
        private static object ReadExtraFiles(string path, Type dataType)
        {
            var zip = new ZipReader(path);
            try
            {
                using Stream stream = zip.GetStream(ItemDataFile);
                return FileReader.ReadFromStream(stream, dataType);
            }
            finally
            { if (zip != null) { zip.Dispose(); } }
        }
      
        /// <summary>
        /// The path is a file inside the project directory, and that directory's last segment
        /// becomes the name, e.g. "C:\Projects\Hall\x.prfitem" gives "Hall". Only top-level files
        /// whose extension is exactly ".prfitem" (case-sensitive) are loaded, with info but no
        /// data; a file that fails is logged and skipped.
        /// </summary>
        private static IProject ProjectFromPath(string path)
        {
            ZalveVan.Project.Project project = new (path);
            project.ProjectDirectory = Path.GetDirectoryName(path);
            project.FilePath = Path.GetFullPath(path);
            project.ProjectName = project.ProjectDirectory.Split(new[] { Path.DirectorySeparatorChar }).Last();

            ProjectItemsCollection items = project.Items;
            string[] fileList = Directory.GetFiles(project.ProjectDirectory);
            for (int i = 0; i < fileList.Length; i++)
            {
                if (Path.GetExtension(fileList[i]) == ".prfitem")
                {
                    try
                    {
                        ProjectItemBase item = CreateItem(ReadProjectInfo(fileList[i]), fileList[i]);
                        items.Add(item);
                    }
                    catch (Exception ex)
                    {
                        _logger.Warning("Error Opening file", ex);
                    }
                }
            }

            return project;
        }

        /// <summary>
        /// Maps the product category to a concrete item; only Purlin receives the design code, and
        /// an unmapped category throws ArgumentOutOfRangeException. The returned item has its info
        /// and path set but no data loaded.
        /// </summary>
        private static ProjectItemBase CreateItem(ProjectInfo info, string filePath)
        {
            ProjectItemBase projectItemBase = info.ProductCategory switch
            {
                ProductCategory.Purlin => new PurlinItem(info.DesignCode),
                ProductCategory.SideRail => new SideRailItem(),
                ProductCategory.MezzanineFloor => new MezzanineFloorItem(),
                ProductCategory.ClimaLoad => new ClimaLoadItem(),
                _ => throw new ArgumentOutOfRangeException(),
            };
            projectItemBase.ProjectInfo = info;
            projectItemBase.FilePath = filePath;
            return projectItemBase;
        }
    }  
}
