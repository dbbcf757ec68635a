using System.Collections.Generic;
using Pelvilor.CalcController.Results;
using Pelvilor.DataModel;
using Pelvilor.Purlins.ViewModels.SameSpan.Results;
using Xunit;

namespace ZalveVan.Tests.Part058
{
    public class ResultsViewModelTests
    {
        /// <summary>Three beams to step through, the first shown; records the scrolls it was asked for.</summary>
        private class Beams : ResultsViewModel
        {
            public int Shown;
            public readonly List<int> Scrolled = new List<int>();

            public Beams(StabilityRestriction stability) => PurlinStability = stability;

            public override ISelectedResultsProvider SelectedResults { set { } }

            protected override bool CanScroll(int direction) => Shown + direction >= 0 && Shown + direction < 3;

            protected override void Scroll(int direction) { Shown += direction; Scrolled.Add(direction); }
        }

        [Fact]
        public void TheUserGuideShowsOnTheFirstScrollOfAStableResultAndAtOnceForAHorizontallyStableOne()
        {
            var stable = new Beams(StabilityRestriction.Restrained);
            Assert.False(stable.IsResultsInfoVisible);
            Assert.False(stable.ScrollDownCommand.CanExecute(null));

            stable.KeyScrollCommand.Execute(-1);
            Assert.True(stable.IsResultsInfoVisible);
            Assert.Empty(stable.Scrolled);

            stable.ScrollUpCommand.Execute(null);
            stable.KeyScrollCommand.Execute(1);
            Assert.Equal(new[] { 1, 1 }, stable.Scrolled);
            Assert.False(stable.ScrollUpCommand.CanExecute(null));

            Assert.True(new Beams(StabilityRestriction.HorizontalStable).IsResultsInfoVisible);
        }
    }
}
