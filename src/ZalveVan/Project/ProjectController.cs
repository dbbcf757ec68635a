/*
 * Manages the current project and its items on disk. A project is a .pfdproj XML file in its own
 * directory under the configured project folder. Every other file in that directory is treated as
 * an item archive that holds project-item.info, project-item.data and, optionally,
 * project-item.res. Saving serializes these entries into the item's working directory and zips
 * them to the item path. Opening reads the info first, uses its product category to pick the
 * concrete item class, then reads the data as the type that item reports. The Project property
 * holds the current project: CreateProject and OpenProject set it and CloseProject clears it.
 */
using PrideZa.Diagnostics;

using Pelvilor.Common;
using Pelvilor.Resources.Properties;

using ZalveVan.ViewModels;
using ZalveVan.Views;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace ZalveVan.Project {
  public class ProjectController : IProjectController {
    private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("zalvevan.project.projectcontroller");
    public event EventHandler ProjectClosed;

    public event EventHandler ProjectOpened;

    public IProject Project { get; set; }

    /// <summary>
    /// These are entry names inside an item archive. SaveItem writes them and the deserializers
    /// read them by the same names, so renaming them stops existing files from opening.
    /// </summary>
    private const string ItemDataFileName = "project-item.data";
    private const string ItemInfoFileName = "project-item.info";
    private readonly IRecentFilesManager _recentFilesManager;
    private readonly IApplicationSettings _applicationSettings;

    /// <summary>
    /// If recentFilesManager is NULL, project files won't be added to recent files on save.
    /// </summary>
    public ProjectController(IApplicationSettings applicationSettings, IRecentFilesManager recentFilesManager) {
      this._applicationSettings = applicationSettings;
      this._recentFilesManager = recentFilesManager;
    }

    public void AddToProject(IProjectItem item, bool save) {
      if (item == null) {
        throw new ArgumentNullException("item");
      }

      // Throws deliberately when no project is open, before the collection is touched.
      if (Project == null) {
        throw new NullReferenceException("Project");
      }

      // The item is added in memory first, so if SaveItem throws, the item stays in the collection
      // unsaved.
      Project.GetProjectItems().Add(item);
      if (save) {
        SaveItem(item);
      }
    }

    public IProject CreateProject(string dir, string name) {
      // Replaces the current project without raising ProjectOpened and without writing anything;
      // SaveProject does the writing.
      Project = new Project(dir, name);
      return Project;
    }

    /// <summary>
    /// The new project is returned only and is not stored in Project.
    /// </summary>
    public IProject CreateUserProject(string name) {
      return new UserProject(name);
    }

    /// <summary>
    /// Shows a modal dialog. On OK it creates the project in the configured folder with the entered
    /// name, copies the dialog's fields into it and saves it. Cancel returns null.
    /// </summary>
    public IProject CreateProjectUI() {
      ProjectInfoViewModel projectViewModel = new ProjectInfoViewModel(this, null, useValidator: true) {
        Date = DateTime.Now
      };
      DialogWindow dialog = new DialogWindow(true, false);
      dialog.Title = ZalveVan.Properties.Resources.NewProject;
      dialog.Button = MessageBoxButton.OKCancel;
      dialog.Content = new ProjectInfoView {
        DataContext = projectViewModel
      };
      bool? dialogResult = dialog.ShowDialog();
      // ShowDialog gives false or null when the dialog is cancelled or closed, so both skip
      // creation.
      if (dialogResult.HasValue && dialogResult == true) {
        IProject project = CreateProject(_applicationSettings.ProjectDir, projectViewModel.Name);
        projectViewModel.UpdateProject(project);
        SaveProject();
        return project;
      }
      return null;
    }

    /// <summary>
    /// Loads the first .pfdproj found in each immediate subdirectory and skips subdirectories that
    /// have none. A missing project folder yields an empty list. Errors reading a project file
    /// itself propagate to the caller.
    /// </summary>
    public IList<IProject> GetAllProjectsInfo() {
      List<IProject> data = new List<IProject>();
      if (Directory.Exists(_applicationSettings.ProjectDir)) {
        foreach (string dir in Directory.GetDirectories(_applicationSettings.ProjectDir)) {
          string projectFile = Directory.GetFiles(dir, "*.pfdproj", SearchOption.TopDirectoryOnly).FirstOrDefault();
          if (projectFile != null) {
            IProject project = DeserializeProjectItemsInfo(projectFile);
            data.Add(project);
          }
        }
      }
      return data;
    }

    public string GetProjectItemPath(IProjectItem item) {
      if (Project == null) {
        throw new NullReferenceException("Project");
      }
      return Path.Combine(Project.Dir, item.FileName);
    }

    public IProjectItem OpenItem(string path) {
      ProjectInfo info = DeserializeProjectItemInfo(path);

      bool ignoreVersionCheck = CommandLineArgs.Contains("no-version-check");
      // SaveItem always records data version 3, so a higher number means a newer format. The
      // warning is shown either way; loading goes on only if "no-version-check" was passed on the
      // command line.
      if (info.CurrentDataVersion > 3) {
        ZalveVan.Diagnostics.PelvilorWindowsInformationGetter informationGetter = new ZalveVan.Diagnostics.PelvilorWindowsInformationGetter();
        string docSerializeVersion = informationGetter.GetApplicationVersion().ToString();
        Pelvilor.Common.MessageBox.Show(string.Format(Pelvilor.Resources.Properties.Resources.Error_VersionOfData, info.AssemblyVersion, docSerializeVersion), Pelvilor.Resources.Properties.Resources.Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        if (!ignoreVersionCheck) {
          return null;
        }
      }
      ProjectItemBase item = GetProjectItem(info, path);
      // The data type depends on the concrete item class, so the info must be read and the item
      // created first.
      item.Data = DeserializeProjectItemData(path, item.GetDataType());
      item.OnDeserialized();

      // Recorded only after a successful load, and skipped when no recent files manager was
      // supplied.
      _recentFilesManager?.AddRecord(path, info.Product.ToString());

      return item;
    }

    /// <summary>
    /// Same loading steps as OpenItem, but with no version check and no recent-files record.
    /// </summary>
    public IProjectItem OpenItemNoReset(string path) {
      ProjectItemBase item = GetProjectItem(DeserializeProjectItemInfo(path), path);
      item.Data = DeserializeProjectItemData(path, item.GetDataType());
      item.OnDeserialized();
      return item;
    }

    /// <summary>
    /// A null project means the current one; if that is also null, nothing happens. The file is
    /// deleted only when removePermanently is true and it exists.
    /// </summary>
    public void RemoveFromProject(IProject project, IProjectItem projectItem, bool removePermanently = true) {
      if (project == null) {
        project = Project;
      }

      if (project != null) {
        project.GetProjectItems().Remove(projectItem);

        if (removePermanently && File.Exists(projectItem.Path)) {
          File.Delete(projectItem.Path);
        }
      }
    }

    /// <summary>
    /// Stamps the info with the time, the application version and data version 3 before
    /// serializing, so OpenItem accepts the file. The results type name is stored so the results
    /// can be reloaded later.
    /// </summary>
    public void SaveItem(IProjectItem item) {
      item.Info.ModifiedDate = DateTime.Now;
      ZalveVan.Diagnostics.PelvilorWindowsInformationGetter inf = new ZalveVan.Diagnostics.PelvilorWindowsInformationGetter();

      item.Info.AssemblyVersion = inf.GetApplicationVersion().ToString();
      item.Info.CurrentDataVersion = 3;

      // save results name to project info - for open result in load from list
      if(item.Results != null) {
        item.Info.FullResultsName = item.Results.GetType().FullName;
      }
      else {// set fulName to null, if result never set
        item.Info.FullResultsName = null;
      }

      // Entries are first written as loose files in WorkingDir and then packed into item.Path.
      string infoPath = Path.Combine(item.WorkingDir, ProjectController.ItemInfoFileName);
      Pelvilor.Common.DataSerializer.WriteXML(infoPath, item.Info, item.Info.GetType());

      string dataPath = Path.Combine(item.WorkingDir, ProjectController.ItemDataFileName);
      // item.Data must not be null, because GetType is called on it.
      Pelvilor.Common.DataSerializer.WriteXML(dataPath, item.Data, item.Data.GetType());

      var itemsPath = new List<string> { infoPath, dataPath };
      // The results entry is written only when results exist, so the archive holds either two
      // entries or three.
      if (item.Results != null) {
        item.Info.FullResultsName = item.Results.GetType().FullName;

        string resultsPath = Path.Combine(item.WorkingDir, "project-item.res");
        Pelvilor.Common.DataSerializer.WriteXML(resultsPath, item.Results, item.Results.GetType());

        itemsPath.Add(resultsPath);
      }

      string path = item.Path;
      ZipHelper.Compress(itemsPath, path);

      if (_recentFilesManager != null) {
        _recentFilesManager.AddRecord(path, item.Info.Product.ToString());
      }
    }

    public void SaveProject() {
      // The directory is created here because CreateProject only sets paths. Project must be set
      // before calling.
      if (!Directory.Exists(Project.Dir)) {
        Directory.CreateDirectory(Project.Dir);
      }
      Pelvilor.Common.DataSerializer.WriteXML(Project.Path, Project, Project.GetType());
    }

    /// <summary>
    /// Edits the current project in a dialog and applies and saves the changes only on OK.
    /// </summary>
    public void ShowProjectInfoUI() {
      ProjectInfoViewModel projectViewModel = new ProjectInfoViewModel(this, null, useValidator: true);
      projectViewModel.SetProject(Project);
      DialogWindow dialog = new DialogWindow(true, false);
      dialog.Title = Pelvilor.Resources.Properties.Resources.Project;
      dialog.Button = MessageBoxButton.OKCancel;
      dialog.Content = new ProjectInfoView {
        DataContext = projectViewModel
      };
      bool? dialogResult = dialog.ShowDialog();
      if (dialogResult.HasValue && dialogResult == true) {
        projectViewModel.UpdateProject(Project);
        SaveProject();
      }
    }

    public void CloseProject() {
      // Cleared before the event is raised, so handlers already see no open project.
      Project = null;
      ProjectClosed?.Invoke(this, EventArgs.Empty);
    }

    public void OpenProject(string path) {
      Project = DeserializeProjectItemsInfo(path);
      ProjectOpened?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Reads only the info entry from the archive. The name comes from the file name, not from the
    /// XML: "C:\p\Roof.zip" gives "Roof".
    /// </summary>
    private static ProjectInfo DeserializeProjectItemInfo(string path) {
      using (ZipReader zipReader = new ZipReader(path))
      using (Stream stm = zipReader.Read(ProjectController.ItemInfoFileName)) {
        ProjectInfo info = DataSerializer<ProjectInfo>.ReadXML(stm);
        info.Name = Path.GetFileNameWithoutExtension(path);
        return info;
      }
    }

    private static object DeserializeProjectItemData(string path, Type type) {
      using (ZipReader zipReader = new ZipReader(path))
      using (Stream stm = zipReader.Read(ProjectController.ItemDataFileName)) {
        return Pelvilor.Common.DataSerializer.ReadXML(stm, type);
      }
    }

    /// <summary>
    /// Dir, FileName and Name are derived from the path. For "...\Projects\Hall\h.pfdproj" the Dir
    /// is "...\Projects\Hall" and the Name is "Hall".
    /// </summary>
    private static IProject DeserializeProjectItemsInfo(string path) {
      Project project = DataSerializer<Project>.ReadXML(path);
      project.Dir = Path.GetDirectoryName(path);
      project.FileName = Path.GetFileName(path);
      project.Name = project.Dir.Split(Path.DirectorySeparatorChar).Last();

      ProjectItemsCollection projectItems = project.GetProjectItems();
      foreach (string itemFile in Directory.GetFiles(project.Dir)) {
        // Each non-project file is tried as an item. One that is not a valid archive or lacks an
        // info entry is logged and skipped, so a single bad file does not stop the project from
        // loading.
        if (Path.GetExtension(itemFile) != ".pfdproj") {
          try {
            ProjectItemBase projectItem = GetProjectItem(DeserializeProjectItemInfo(itemFile), itemFile);
            projectItems.Add(projectItem);
          }
          catch (Exception ex) {

            ProjectController.ideaLogger.LogWarning("Unable to deserialize project info.", ex);
          }
        }
      }
      return project;
    }


    /// <summary>
    /// The product category picks the concrete item class; Purlins and Universal items also take
    /// the module from the info. An unknown category throws NotImplementedException.
    /// </summary>
    private static ProjectItemBase GetProjectItem(ProjectInfo info, string path) {
      ProjectItemBase projectItem = info.Product switch {
        ProductCategory.Purlins => new Pelvilor.Purlins.Project.PurlinsProjectItem(info.Module),
        ProductCategory.MezzanineFloors => new Pelvilor.MezzanineFloors.Project.MezzFloorProjectItem(),
        ProductCategory.SideRails => new Pelvilor.SideRails.SideRailsProjectItem(),
        ProductCategory.PurlinsSideRailsLink => new Pelvilor.Common.SideRailsEavesBeamProjectItem(),
        ProductCategory.Universal => new Pelvilor.Universal.UniversalProjectItem(info.Module),
        _ => throw new NotImplementedException(),
      };
      projectItem.Info = info;
      projectItem.Path = path;
      return projectItem;
    }
  }
}
