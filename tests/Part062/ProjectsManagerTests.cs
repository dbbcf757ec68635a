using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using Pelvilor.Common;
using ZalveVan.Project;
using ZalveVan.ViewModels;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class ProjectsManagerTests : IDisposable
    {
        private static readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public class Settings : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) =>
                targetMethod.Name == "get_ProjectDir" ? root : null;
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void TheManagerOpensTheOneSelectedProjectAndOffersNothingBeforeASelection()
        {
            var controller = new ProjectController(DispatchProxy.Create<IApplicationSettings, Settings>(), null);
            controller.CreateProject(root, "Hall A");
            controller.SaveProject();
            controller.CloseProject();
            var manager = new ProjectsManagerViewModel(controller, null);

            Assert.False(manager.OpenProjectCommand.CanExecute(null));
            Assert.False(manager.SerializeCommand.CanExecute(null));
            var selection = new ObservableCollection<object> { Assert.Single(manager.Projects) };
            Assert.True(manager.SerializeCommand.CanExecute(selection));
            manager.OpenProjectCommand.Execute(selection);

            Assert.Equal("Hall A", controller.Project.Name);
        }
    }
}
