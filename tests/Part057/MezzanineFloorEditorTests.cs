using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Purlins;
using Pelvilor.MezzanineFloors.LoadForces;
using Xunit;

namespace ZalveVan.Tests.Part057
{
    /// <summary>
    /// What the mezzanine floor's screen edits beneath its view (the view model itself holds WPF
    /// brushes and does not load here): the beams along the girder and the floor beam's loads.
    /// </summary>
    public class MezzanineFloorEditorTests
    {
        private static BeamCollection Beams()
        {
            var beams = new BeamCollection("A") { MinDistBetweenBeams = 0.3, MaxDistBetweenBeams = 2, MinDistBetweenBeamsAndEdge = 0.15, MaxDistBetweenBeamsAndEdge = 2, DfltProfileName = "M200", DfltPlateThickness = 0.005, LoadWidthOfFirstBeam = 0.3, LoadWidthOfLastBeam = 0.3 };
            beams.SetGirderLength(6);
            return beams;
        }

        [Fact]
        public void BeamsArePlacedWhereTheyFitAndGroupedByLoadWidth()
        {
            var beams = Beams();
            // The fifth beam would stand at 6.2 m, past the girder.
            Assert.Equal(4, beams.Init(5, 0.2, 1.5));
            Assert.Equal(6 - 0.2 - 3 * 1.5, beams[beams.Count], 9);
            // The end beams carry their end widths and half a spacing, the inner ones a spacing.
            Assert.Equal(new[] { 0, 1, 1, 0 }, beams.Beams.Select(b => b.BeamGroupId));
            Assert.Equal(new[] { 1.05, 1.5 }, beams.BeamsGroups.Select(g => g.LoadWidth));
            Assert.Equal("A2", beams.GetDescOfBeam(2));

            beams.RemoveItemAt(1);
            Assert.Equal(3.2, beams.DistanceFromGirderStart(1), 9);
            Assert.False(beams.SetMaxDistanceBetweenBeams(2));
        }

        [Fact]
        public void SpacingOverTheLimitIsRefusedAndReported()
        {
            var beams = Beams();
            beams.Init(3, 1, 1.5);
            double reported = 0;
            beams.MaxDimensionDistanceExcededEvent += (s, e) => reported = e.MaxDistance;

            beams[1] = 2.5;
            Assert.Equal(2, reported);
            Assert.Equal(1.5, beams[1]);
            // A shorter spacing moves the later beams; the rest to the girder end takes it up.
            beams[1] = 1;
            Assert.Equal(6 - 1 - 1 - 1.5, beams[beams.Count], 9);
            Assert.False(beams.CanSetLastNutOffset(1.1));
        }

        [Fact]
        public void PointForcesComeBackFromTheLoadDialogAsTheyWent()
        {
            var forces = new List<LoadForce>
            {
                new LoadForce { Index = 0, DistanceToPrevious = 1, Value = 2000, TypeOfLoadCase01 = TypeOfUILoadCase.PDL, LocalEffect = LocalEffectPosition.TopFlange },
                new LoadForce { Index = 0, Value2 = 3000, TypeOfLoadCase02 = TypeOfUILoadCase.PIL, LocalEffect = LocalEffectPosition.TopFlange },
                new LoadForce { Index = 1, DistanceToPrevious = 0.5, Value2 = 500, TypeOfLoadCase02 = TypeOfUILoadCase.PSN },
            };
            var dialog = new LoadForcesViewModel(forces, new[] { new DistributedForce { Dx1 = 0.2, Dx2 = 1, ValueImposed = 800 } }, new[] { TypeOfUILoadCase.PDL, TypeOfUILoadCase.PIL }, 4, false);

            Assert.Equal(2, dialog.LoadForces.Count);
            Assert.Equal((2000, 3000), (dialog.LoadForces[0].ValuePDL, dialog.LoadForces[0].ValuePIL));
            var back = dialog.LoadForces.SelectMany(f => f.ToLoadForce()).ToList();
            Assert.Equal(forces.Select(f => (f.Index, f.DistanceToPrevious, f.Value, f.Value2, f.LocalEffect)), back.Select(f => (f.Index, f.DistanceToPrevious, f.Value, f.Value2, f.LocalEffect)));
            Assert.Equal(800, Assert.Single(dialog.DistributedForces).ToLoadForce().ValueImposed);
        }
    }
}
