using System;
using System.Collections.Generic;
using System.IO;
using CI.Units;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.SharedSettings;
using PrideZa.SharedSettings.Exceptions;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using Xunit;

namespace ZalveVan.Tests.Part049
{
    public class SharedSettingsTests
    {
        private static ServiceProvider Services() => new ServiceCollection()
            .AddSingleton<InMemoryProvider>()
            .AddUnitSystemFactoryProvider<GeneralSettings, GeneralSettingsMetricFactoryProvider>()
            .AddFileProvider()
            .AddSharedSettingsAccessor<GeneralSettings, InMemoryProvider>()
            .AddSharedSettingsAccessor<GeneralSettings, InMemoryProvider, GeneralSettingsMetricFactoryProvider>()
            .BuildServiceProvider();

        [Fact]
        public void ASettingIsWrittenAndReadByItsKeyAndItsSubscribersAreTold()
        {
            using var services = Services();
            var settings = services.GetRequiredSettingsAccessor<GeneralSettings, InMemoryProvider, GeneralSettingsMetricFactoryProvider>();
            var memory = services.GetRequiredService<InMemoryProvider>();
            Assert.Equal("en-US", settings.Fetch(root => root.Customization.Localization.Language));

            int told = 0;
            settings.Subscribe(root => root.Customization.Localization, () => told++, "localization");
            settings.Write(root => root.Customization.Localization.Language, "de-DE", memory);
            settings.Write(root => root.Graphics.Scene3d.ShadeVisibility, false, memory);

            Assert.Equal("de-DE", settings.Fetch(root => root.Customization.Localization.Language));
            Assert.Equal("de-DE", memory.FetchAll()["Customization/Localization/Language@04"]);
            Assert.False(settings.Fetch(root => root.Graphics.Scene3d).ShadeVisibility);
            Assert.Equal("kN", settings.Fetch(root => root.PresentationUnits.Main.Force).Sign);
            Assert.Equal(1, told);
            settings.Unsubscribe("localization");
            Assert.Throws<InvalidOperationException>(() => settings.Unsubscribe("localization"));
        }

        [Fact]
        public void AKeyThatNoProviderHoldsIsReported()
        {
            using var services = Services();
            var settings = services.GetRequiredSettingsAccessor<GeneralSettings, InMemoryProvider>();
            settings.Write(root => root.Customization.Localization.Language, "fr-FR", services.GetRequiredService<InMemoryProvider>());

            Assert.Equal("fr-FR", settings.Fetch(root => root.Customization.Localization.Language));
            var missing = Assert.Throws<MissingKeysException>(() => settings.Fetch(root => root.Customization.Localization));
            Assert.Contains("Customization/Localization/DefaultProjectFolder@01", missing.Message);
            Assert.False(settings.ExistsAsync(root => root.Customization.Localization).Result);
        }

        [Fact]
        public void SettingsGoThroughAJsonFileAndADamagedFileIsKeptAsABackup()
        {
            using var services = Services();
            var settings = services.GetRequiredSettingsAccessor<GeneralSettings, InMemoryProvider, GeneralSettingsMetricFactoryProvider>();
            var file = services.GetRequiredService<FileProvider>();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            file.Path = Path.Combine(dir, "user_settings.json");
            try
            {
                var units = settings.Fetch(root => root.PresentationUnits.Main);
                units.Force = new UnitSettingItem { Key = "Force", Sign = "MN", Decimals = 3, Format = UnitFormat.Decimal };
                settings.Write(root => root.PresentationUnits.Main, units, file);
                settings.Write(root => root.Graphics.Colors.Bolts, System.Drawing.Color.FromArgb(255, 1, 2, 3), file);

                var keys = new SortedSet<KeyWithType> { new KeyWithType("PresentationUnits/Main/Force@01", typeof(UnitSettingItem)), new KeyWithType("Graphics/Colors/Bolts@01", typeof(System.Drawing.Color)) };
                var read = file.Fetch(keys);
                Assert.Equal(System.Drawing.Color.FromArgb(255, 1, 2, 3).ToArgb(), ((System.Drawing.Color)read[0]).ToArgb());
                Assert.Equal(units.Force, read[1]);
                Assert.Equal(14, file.FetchAll().Count);

                File.WriteAllText(file.Path, "{ not json");
                Assert.Equal(new object[] { null, null }, file.Fetch(keys));
                Assert.Equal("{ not json", File.ReadAllText(file.Path + ".backup"));
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task ACancelledReadLeavesTheSettingsFileAsItWas()
        {
            using var services = Services();
            var file = services.GetRequiredService<FileProvider>();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            file.Path = Path.Combine(dir, "user_settings.json");
            try
            {
                services.GetRequiredSettingsAccessor<GeneralSettings, InMemoryProvider>().Write(root => root.Graphics.Colors.Bolts, System.Drawing.Color.FromArgb(255, 1, 2, 3), file);

                await Assert.ThrowsAnyAsync<OperationCanceledException>(() => file.FetchAllAsync(new System.Threading.CancellationToken(true)));
                Assert.NotEmpty(file.FetchAll());
                Assert.False(File.Exists(file.Path + ".backup"));
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }
    }
}
