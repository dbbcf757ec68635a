using System;
using System.IO;
using CI;
using CI.DataStorage;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.LibraryEntities;
using Xunit;

namespace ZalveVan.Tests.Part007
{
    public class LibEntityRepositoryTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("part007").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ACrossSectionStoredInTheRepositoryIsFoundAgainInItsFile()
        {
            string file = Path.Combine(folder, "lib.xml");
            using (var repository = new WsLibEntityRepository(null, CountryCode.ECEN))
            {
                repository.WsCrossSections.Add(7, new CrossSectionData { Id = 7, Name = "HEA200" });

                Assert.True(repository.LibEntityStorage.IsModified);
                Assert.True(repository.GetContainer<ICrossSection>().GetElements().ContainsKey(7));
                repository.SaveAs(file);
            }

            using (var repository = new WsLibEntityRepository(null, CountryCode.ECEN))
            {
                repository.OpenFromFile(file);

                Assert.Equal("HEA200", repository.WsCrossSections[7].Name);
                Assert.True(repository.GetContainer<ICrossSection>().GetElements().ContainsKey(7));
                Assert.False(repository.LibEntityStorage.IsModified);
                Assert.Equal(Path.GetFullPath(file), repository.Location);
            }
        }

        [Fact]
        public void AFileOfVersionZeroGetsItsSearchResolutionAndTheCurrentVersion()
        {
            string file = Path.Combine(folder, "old.xml");
            var old = new LibEntityRepositoryData { Version = 0 };
            old.CrossSections.Add(1, new CrossSectionData { Id = 1, Name = "IPE100", ZCrSearchResolution = 0 });
            old.CrossSections.Add(2, new CrossSectionData { Id = 2, Name = "IPE120", ZCrSearchResolution = 40 });
            using (FileStream stream = File.Create(file))
            {
                FileRepository.WriteToStream(stream, old);
            }

            using var repository = new WsLibEntityRepository(null, CountryCode.ECEN);
            repository.OpenFromFile(file);

            Assert.Equal(CrossSectionData.DefaultZCrSearchResolution, repository.WsCrossSections[1].ZCrSearchResolution);
            Assert.Equal(40, repository.WsCrossSections[2].ZCrSearchResolution);
        }
    }
}
