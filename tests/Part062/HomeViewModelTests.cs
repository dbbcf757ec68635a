using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelvilor.Common;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails;
using Prism.Events;
using Unity;
using ZalveVan.Project;
using ZalveVan.Tabs;
using ZalveVan.ViewModels;
using Xunit;
using Strings = Pelvilor.Resources.Properties.Resources;

namespace ZalveVan.Tests.Part062
{
    public class HomeViewModelTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        private class RecentFiles : IRecentFilesManager
        {
            public event EventHandler OnRecentFilesChanged;
            public IEnumerable<RecentFileRecord> MyRecentFiles { get; } = new List<RecentFileRecord> { new RecentFileRecord { FileName = "old.pfdsr" } };
            public int MaxRecentFileCount => 10;
            public void AddRecord(string fileName, string type) { }
            public void RemoveRecord(RecentFileRecord rfr) { }
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void HomeListsTheOpenProjectsItemsElseTheRecentFilesUnderTheMatchingHeader()
        {
            var recent = new RecentFiles();
            var controller = new ProjectController(null, recent);
            var home = new HomeViewModel(new ZalveVan.AppSettings.ApplicationSettings(), new Licensing.DefaultTabService(), controller, recent, null, new ProjectItemDispatcher(), new UnityContainer(), new EventAggregator());
            var changed = new List<string>();
            home.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            var project = controller.CreateProject(root, "Hall A");
            controller.SaveProject();
            var item = new SideRailsProjectItem { Data = new SideRailsData2() };
            item.Path = Path.Combine(project.Dir, "Wall" + item.GetExtension());
            controller.AddToProject(item, true);
            controller.CloseProject();

            Assert.Same(recent.MyRecentFiles, home.RecentFiles);
            Assert.Equal(Strings.RecentFiles, home.RecentOrProjectItemsHeader);

            controller.OpenProject(project.Path);

            Assert.Equal(new[] { item.Path }, home.RecentFiles.Select(f => f.FileName));
            Assert.Equal(Strings.ProjectItems, home.RecentOrProjectItemsHeader);
            Assert.Equal(new[] { "RecentFiles", "RecentOrProjectItemsHeader", "RecentFiles", "RecentOrProjectItemsHeader" }, changed);
            Assert.False(home.ActionCommand.CanExecute(null));
        }
    }
}
