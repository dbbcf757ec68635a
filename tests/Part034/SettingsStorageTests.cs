using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using SyneLin.Common;
using Xunit;

namespace ZalveVan.Tests.Part034
{
    [DataContract]
    public class GridSettings
    {
        [DataMember]
        public double Spacing { get; set; } = 1.5;

        [DataMember]
        public string Name { get; set; } = "default";

        [DataMember]
        public List<double> Spans { get; set; } = new List<double> { 6 };
    }

    public class SettingsStorageTests
    {
        private class UndoStack : IUrClientService
        {
            public readonly List<IUrVector> Vectors = new List<IUrVector>();

            public bool IsProcessed { get; set; }

            public void PushVector(IUrVector vector) => Vectors.Add(vector);
        }

        [Fact]
        public void SettingsAreStoredInTheSettingsFolderAndReadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string saved = SettingsStorage.AppMainDir;
            SettingsStorage.AppMainDir = dir;
            try
            {
                var settings = new UrClientComplex<GridSettings>();
                Assert.False(settings.LoadSettings("job"));
                settings.SetProperty("Spacing", 2.25);
                settings.SetProperty("Name", "roof");
                settings.SaveSettings("job");

                string file = SettingsStorage.FilePath(typeof(GridSettings), "job");
                Assert.StartsWith(Path.Combine(dir, "TempWS", "SettingsStorage"), file);
                Assert.Equal(2.25, DataSerializer<GridSettings>.ReadXML(file).Spacing);

                var again = new UrClientComplex<GridSettings>();
                Assert.True(again.LoadSettings("job"));
                Assert.Equal(2.25, again.GetProperty<double>("Spacing"));
                Assert.Equal("roof", again.GetValue().Name);
            }
            finally
            {
                SettingsStorage.AppMainDir = saved;
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AChangedPropertyIsToldAndUndoneWhileTheFirstSettingIsSilent()
        {
            var settings = new UrClientComplex<GridSettings>();
            var stack = new UndoStack();
            ((IUrClient)settings).ClientService = stack;
            var changes = new List<string>();
            settings.OnChanged += (sender, name, type, oldValue, newValue) => changes.Add($"{name}:{oldValue}->{newValue}");

            settings.SetProperty("Spacing", 3.0);
            Assert.Empty(changes);
            settings.SetProperty("Spacing", 3.0);
            settings.SetProperty("Spacing", 4.0);
            Assert.Equal(new[] { "Spacing:3->4" }, changes);
            Assert.True(settings.IsModif);

            var vector = Assert.Single(stack.Vectors);
            ((IUrClient)settings).ApplyVector(true, vector);
            Assert.Equal(3.0, settings.GetProperty<double>("Spacing"));
            Assert.Throws<TypeAccessException>(() => settings.GetProperty<int>("Spacing"));
            Assert.Throws<KeyNotFoundException>(() => settings["Width"]);
        }

        [Fact]
        public void AListWithOtherItemsReplacesTheStoredOne()
        {
            var settings = new UrClientComplex<GridSettings>();
            settings.SetProperty("Spans", new List<double> { 6 });
            settings.SetProperty("Spans", new List<double> { 4.5, 7.5 });
            Assert.Equal(new[] { 4.5, 7.5 }, settings.GetValue().Spans);
            Assert.True(settings.IsModif);
        }
    }
}
