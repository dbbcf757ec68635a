using ConModeler.Data;
using SyneLin.BimToConnections.Service;
using SyneLin.MPRL;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Mat;
using Unity;
using Xunit;

namespace ZalveVan.Tests.Part014
{
    [Collection("SharedAppData")]
    public class MaterialProviderTests
    {
        [Fact]
        public void SteelMissingFromTheProjectIsAddedWithTheCodesValuesAndFoundAfterwards()
        {
            SharedAppData.Container.RegisterInstance<IMprlManager>(new SyneLin.MprlManager.MprlManager());
            var project = new ConDataContract();
            project.ProjectData.CountryCode = CodeType.EN;
            var provider = new MaterialProvider(project);

            Assert.Equal(1, provider.GetSteelMaterial("S355"));
            Assert.Equal(2, provider.GetSteelMaterial("S275"));
            Assert.Equal(1, provider.GetSteelMaterial("S355"));
            Assert.Equal("S355", project.Material[1].ReadName());
            Assert.Equal(MaterialType.Steel, project.Material[1].IdMprl.Type);
            Assert.Equal(355e6, project.Material[1].Data.ReadDouble(MaterialItemFactory.FyId));
            Assert.Equal(490e6, project.Material[1].Data.ReadDouble(MaterialItemFactory.FuId));

            // A deleted material leaves a gap: the next id follows the highest, not the count.
            project.Material.Remove(1);
            Assert.Equal(3, provider.GetSteelMaterial("S235"));
            Assert.Equal("S275", project.Material[2].ReadName());

            // Only the American code takes ASTM steel: A992 is 50 ksi.
            var american = new ConDataContract();
            american.ProjectData.CountryCode = CodeType.AISC360_95;
            new MaterialProvider(american).GetSteelMaterial("A992");
            Assert.Equal(50 * 6.894757e6, american.Material[1].Data.ReadDouble(MaterialItemFactory.FyId), 0);
        }
    }
}
