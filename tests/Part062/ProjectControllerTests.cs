using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Pelvilor.Common;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails;
using ZalveVan.Project;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class ProjectControllerTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public class Settings : DispatchProxy
        {
            public string Dir;
            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                targetMethod.Name == "get_ProjectDir" ? Dir : null;
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void SavedProjectAndItemOpenAgainFromTheirFiles()
        {
            var controller = new ProjectController(null, null);
            var project = (ZalveVan.Project.Project)controller.CreateProject(root, "Hall A");
            project.Description = "roof over the store";
            controller.SaveProject();
            var item = new SideRailsProjectItem { Data = new SideRailsData2() };
            item.Path = Path.Combine(project.Dir, "Wall" + item.GetExtension());
            controller.AddToProject(item, true);
            controller.CloseProject();

            controller.OpenProject(project.Path);

            var opened = (ZalveVan.Project.Project)controller.Project;
            Assert.Equal("Hall A", opened.Name);
            Assert.Equal("roof over the store", opened.Description);
            Assert.Equal("Wall", Assert.Single(opened.GetProjectItems()).Info.Name);
            IProjectItem reopened = controller.OpenItemNoReset(item.Path);
            Assert.IsType<SideRailsData2>(reopened.Data);
            Assert.Equal(3, reopened.Info.CurrentDataVersion);
        }

        [Fact]
        public void ProjectInfoEditedForPrintingIsInTheProjectFileAfterReopening()
        {
            var controller = new ProjectController(null, null);
            var project = (ZalveVan.Project.Project)controller.CreateProject(root, "Hall A");
            controller.SaveProject();
            var info = new ZalveVan.ViewModels.ProjectInfoViewModel(controller, null, false);
            info.SetProject(controller.Project);
            info.Author = "J. Novak";
            info.Description = "new roof";

            info.UpdateProject(controller.Project);
            controller.SaveProject();
            controller.CloseProject();
            controller.OpenProject(project.Path);

            Assert.Equal("J. Novak", controller.Project.Author);
            Assert.Equal("new roof", controller.Project.Description);
        }

        [Fact]
        public void ANewProjectNamedLikeAnExistingOneIsRefused()
        {
            var settings = DispatchProxy.Create<IApplicationSettings, Settings>();
            ((Settings)(object)settings).Dir = root;
            var controller = new ProjectController(settings, null);
            controller.CreateProject(root, "Hall A");
            controller.SaveProject();
            controller.CloseProject();

            var info = new ZalveVan.ViewModels.ProjectInfoViewModel(controller, null) { Name = "hall a" };

            Assert.Equal(ZalveVan.Properties.Resources.ProjectNameExistsError, info[nameof(info.Name)]);
        }
    }
}
