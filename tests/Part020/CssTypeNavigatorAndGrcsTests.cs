using System;
using System.Linq;
using PrideZa.CssData.Shapes;
using SyneLin.Grcs;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Grcs;
using Unity;
using Xunit;

namespace ZalveVan.Tests.Part020
{
    public class CssTypeNavigatorAndGrcsTests
    {
        [Fact]
        public void TheNavigatorOffersTheFilteredKindsAndHandsOnTheChosenOne()
        {
            (Guid Id, CssMprlData Data) chosen = default;
            var vm = new CssTypeNavigatorVM(MaterialType.SteelMetal, true, false, false, CodeType.EN, (id, data) => chosen = (id, data));

            Assert.Contains(vm.Items, x => x.Id == ShapeSteelI.Id);
            Assert.DoesNotContain(vm.Items, x => x.Id == ShapeConcreteRectangle.Id);
            Assert.DoesNotContain(vm.Items, x => x.Id == ShapeSteelPairI.Id);
            Assert.DoesNotContain(vm.Items, x => x.Id == ShapeSteelGcss.Id);
            Assert.False(vm.SelectCommand.CanExecute());

            vm.Selected = vm.Items.Single(x => x.Id == ShapeSteelI.Id);
            vm.SelectCommand.Execute();

            Assert.Equal((ShapeSteelI.Id, ShapeSteelI.TypeName), (chosen.Id, chosen.Data.Type));
            Assert.Contains(new CssTypeNavigatorVM(MaterialType.SteelMetal, false, false, true, CodeType.EN, null).Items, x => x.Id == ShapeSteelGcss.Id);
        }

        [Fact]
        public void ACopiedTendonIsMovedApartFromItsSource()
        {
            var wrapper = new GrcsTendonBarWr(new UnityContainer()) { Value = new GrcsTendonBar { m_iID = 4 } };
            wrapper.X = 0.1;
            var copy = new GrcsTendonBar();

            wrapper.Copy(wrapper.Value, copy);
            copy.m_Center.X = 0.3;

            Assert.Equal((4, 0.1), (copy.m_iID, wrapper.X));
        }
    }
}
