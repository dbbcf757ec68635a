using System;
using System.IO;
using AnalysisModel;
using Xunit;

namespace ZalveVan.Tests.Part001
{
    public class K2SolverTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("k2solver").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private string WriteStatus(string xml)
        {
            string path = Path.Combine(dir, "SolverFile.err");
            File.WriteAllText(path, xml);
            return path;
        }

        [Fact]
        public void FinishedRunIsOk()
        {
            string path = WriteStatus("<Status><Caption>Analysis finished</Caption><Id>1</Id><MsgType>msg</MsgType><StopReason>didNotStop</StopReason></Status>");

            Assert.True(K2Solver.GetAnalysisStatusFromXmlFile(path, out ISolverStatus status));
            Assert.True(status.Result);
            Assert.Equal("Analysis finished", status.Message);
            Assert.Equal(StopReasonType.didNotStop, status.StopReason);
        }

        [Fact]
        public void LoadCaseThatDidNotConvergeFailsTheRun()
        {
            string path = WriteStatus("<Status><Caption>Not converged</Caption><Id>13501</Id><MsgType>err</MsgType><StopReason>couldNotConverge</StopReason><LCsNotConverged>1</LCsNotConverged></Status>");

            Assert.False(K2Solver.GetAnalysisStatusFromXmlFile(path, out ISolverStatus status));
            Assert.False(status.Result);
            Assert.Equal(13501, status.MessageId);
            Assert.Equal(StopReasonType.notConverged, status.StopReason);
            Assert.Equal("1", status.AdditionalInfo["LCsNotConverged"]);
        }

        [Fact]
        public void OtherErrorKeepsTheStopReasonOfTheFile()
        {
            string path = WriteStatus("<Status><Id>2010</Id><MsgType>err</MsgType><StopReason>unknown</StopReason></Status>");

            Assert.False(K2Solver.GetAnalysisStatusFromXmlFile(path, out ISolverStatus status));
            Assert.Equal(StopReasonType.otherError, status.StopReason);
        }

        [Fact]
        public void MissingOrEmptyFileFails()
        {
            Assert.False(K2Solver.GetAnalysisStatusFromXmlFile(Path.Combine(dir, "none.err"), out ISolverStatus missing));
            Assert.Equal(-1, missing.MessageId);

            Assert.False(K2Solver.GetAnalysisStatusFromXmlFile(WriteStatus(string.Empty), out ISolverStatus empty));
            Assert.Equal(PrideZa.Translation.Resources.SolverInterrupted, empty.Message);
        }

        [Fact]
        public void PlasticResultFilesAreReplacedByCopies()
        {
            File.WriteAllText(Path.Combine(dir, "SolverFile.s03"), "s03");
            File.WriteAllText(Path.Combine(dir, "SolverFile.r03"), "r03");
            File.WriteAllText(Path.Combine(dir, "SolverFile.s08"), "old");
            File.WriteAllText(Path.Combine(dir, "SolverFile.s07"), "old");

            K2Solver.CopyK2PlasticResFiles(dir);

            Assert.Equal("s03", File.ReadAllText(Path.Combine(dir, "SolverFile.s08")));
            Assert.Equal("r03", File.ReadAllText(Path.Combine(dir, "SolverFile.r08")));
            Assert.False(File.Exists(Path.Combine(dir, "SolverFile.s07")));
        }
    }
}
