using Pelvilor.DataModel.Purlins;
using Pelvilor.Purlins.ViewModels;
using Xunit;

namespace ZalveVan.Tests.Part058
{
    public class VariableSpanViewModelTests
    {
        [Fact]
        public void AReinforcedEndSpanKeepsItsReinforcementOnTheProfileTheUserPicks()
        {
            var first = new VariableSpanFirst { Profile = "Z200/2.0", Reinforcement = "Z200/2.0" };
            var span = new VariableSpanViewModel(first);
            Assert.True(span.IsReinforcement);

            span.Profile = "Z250/2.5";
            Assert.Equal("Z250/2.5", first.Reinforcement);
            Assert.Equal("Z250/2.5", span.Reinforcement);

            var last = new VariableSpanLast { Profile = "Z200/2.0" };
            var lastSpan = new VariableSpanViewModel(last);
            Assert.False(lastSpan.IsReinforcement);
            lastSpan.IsReinforcement = true;
            Assert.Equal("Z200/2.0", last.Reinforcement);
            lastSpan.IsReinforcement = false;
            Assert.Null(last.Reinforcement);
        }
    }
}
