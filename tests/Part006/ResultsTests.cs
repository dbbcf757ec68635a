using System;
using System.Collections.Generic;
using System.IO;
using CI.StructModel.Structure;
using GALVENO.Results;
using Xunit;

namespace ZalveVan.Tests.Part006
{
    public class ResultsTests
    {
        [Fact]
        public void ResultsWrittenToAResultsFileAreReadBackEqual()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "results.s01");
            try
            {
                // More values than one block of 3000 holds.
                float[] values = new float[4000];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = i * 0.5f - 7;
                }
                using (var file = new FloatBlockFile())
                {
                    Assert.True(file.OpenFile(path, true));
                    file.Write(values, 0, values.Length);
                    file.CloseFile();
                }

                using (var reader = new FloatBlockReader())
                {
                    Assert.True(reader.OpenFile(path));
                    float[] first = new float[100];
                    reader.Read(first, 0, first.Length);
                    Assert.Equal(values[..100], first);
                    // A record that starts in the cached block and ends in the next one.
                    float[] across = new float[20];
                    reader.Read(across, 2990 * 4, across.Length);
                    Assert.Equal(values[2990..3010], across);
                    reader.CloseFile();
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ANewResultsFileIsReadBackWhileItIsOpenForWriting()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                using (var file = new FloatBlockFile())
                {
                    Assert.True(file.OpenFile(Path.Combine(dir, "results.s01"), true));
                    file.Write(new float[] { 1, 2, 3 }, 0, 3);
                    float[] read = new float[3];
                    Assert.Equal(12, file.Read(read, 0, read.Length));
                    Assert.Equal(new float[] { 1, 2, 3 }, read);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        private static ItemResults BeamResults(IList<int> sectIdent = null)
        {
            // Two sections, at 0 and 2 m, two load cases, three values each.
            var results = new ItemResults(3, TypeResults.InternalForces);
            float[] values =
            {
                1, 2, 3, /* lc 1 */ 10, 20, 30,
                5, 6, 7, /* lc 1 */ 50, 60, 70,
            };
            results.AddResults(new ResultsStoringInfo { NumCase = 2, NumSection = 2, NumVal = 3 }, values,
                new List<IIdentSection> { new DxBeam(0), new DxBeam(2) }, sectIdent);
            return results;
        }

        [Fact]
        public void ABeamsResultsAreReadAtItsSectionsAndBetweenThem()
        {
            var beam = new Member1D { Id = 4 };
            var storage = new ResultsStorage();
            storage.AddItemResults(beam, BeamResults());

            Assert.Equal(2, storage.GetNumSection(beam));
            IIdentSection dx = null;
            storage.GetDx(beam, new FEMIdent(true, 1), ref dx);
            Assert.Equal(2, dx.GetDx());

            storage.GetResultsVal(beam, new FEMIdent(true, 1), 0, 1, out float[] atSection);
            Assert.Equal(new float[] { 50, 60, 70 }, atSection);

            // No index: the position 0.5 m lies a quarter of the way from the first section.
            storage.GetResultsVal(beam, new FEMIdent(true, -1), 0.5, 1, out float[] between);
            Assert.Equal(new float[] { 20, 30, 40 }, between);

            Assert.Null(storage.TryGetItemResults(new Member1D { Id = 5 }));
            Assert.Throws<Exception>(() => storage.GetResultsValAllLc(new Member1D { Id = 5 }, new FEMIdent(true, 0), 0));
        }

        [Fact]
        public void ASectionNamedByItsElementAndNodeIsFound()
        {
            var beam = new Member1D { Id = 4 };
            var storage = new ResultsStorage();
            storage.AddItemResults(beam, BeamResults(new List<int> { 11, 1, 11, 2 }));

            storage.GetResultsVal(beam, new FEMIdent(false, 11) { Inx2 = 2 }, 0, 0, out float[] node2);
            Assert.Equal(new float[] { 5, 6, 7 }, node2);
        }

        [Fact]
        public void ValuesSetAtASectionAreStoredAtThatSection()
        {
            var beam = new Member1D { Id = 4 };
            var storage = new ResultsStorage();
            storage.AddItemResults(beam, BeamResults());

            storage.SetResultsVal(beam, new FEMIdent(true, 1), 1, new float[] { 8, 9, 10 });

            storage.GetResultsVal(beam, new FEMIdent(true, 1), 0, 1, out float[] second);
            Assert.Equal(new float[] { 8, 9, 10 }, second);
            storage.GetResultsVal(beam, new FEMIdent(true, 0), 0, 1, out float[] first);
            Assert.Equal(new float[] { 10, 20, 30 }, first);
        }

        [Fact]
        public void ReactionDrawDataScalesItsSymbolsBetweenTheSmallestAndLargestReaction()
        {
            var support = new Member1D { Id = 1 };
            var data = new ResultsReactionDrawData3D(support);
            data.AddResults(2, new NodeReactionData { Rz = -5.5 });
            data.SetCoeff(10, -8, 3);

            NodeReactionData reaction = null;
            data.GetResults(2, 0, ref reaction);
            Assert.Equal(1.25, data.ScaleCoefficient);
            Assert.Equal(-6.5, data.ValueCoefficient(reaction.Rz), 10);
            Assert.Equal(10, data.ValueCoefficient(8), 10);
            Assert.Equal(3, data.ValueCoefficient(3), 10);
        }
    }
}
