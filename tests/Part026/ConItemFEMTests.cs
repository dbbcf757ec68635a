using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AnalysisModel;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class ConItemFEMTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ConItemFEMTests_" + Guid.NewGuid().ToString("N"));

        private (ConItemFEM Fem, ConnItemPersitence Data) Item()
        {
            var data = new ConnItemPersitence(null, new ConnectionDataContract());
            data.SetProjectWorkingDir(dir);
            return (new ConItemFEM(new ItemModel(data)), data);
        }

        private static void AddLoad(ConnectionDataContract dataWs, int id, bool active, LoadEffectData.ePurpose purpose, params int[] forces)
        {
            dataWs.Loads[id] = new LoadEffectData { Id = id, Name = "LE" + id, IsActive = active, Purpose = purpose, InternalForces = forces.ToList() };
        }

        private static void WriteStatus(string nasPath, string msgType)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(nasPath));
            new XElement("Status", new XElement("Caption", "done"), new XElement("Id", 1), new XElement("MsgType", msgType), new XElement("StopReason", "didNotStop"))
                .Save(Path.ChangeExtension(nasPath, AnalysisModelK2.SolverErrFileExt));
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FullRegenerateCalcCases_AnalysesTheActiveCommonLoadEffects_EachInItsFolder_AndReadsWhichAreSolved()
        {
            var (fem, data) = Item();
            data.DataWs.Forces[1] = new InternalForcesData { Id = 1, BeamId = 5, IsBegin = true, N = -10, Vy = 2, Vz = 3, Mx = 4, My = 5, Mz = 6 };
            data.DataWs.Forces[2] = new InternalForcesData { Id = 2, BeamId = 6, IsBegin = false, My = 7 };
            AddLoad(data.DataWs, 3, true, LoadEffectData.ePurpose.Common, 1, 2);
            AddLoad(data.DataWs, 4, true, LoadEffectData.ePurpose.Common, 2);
            AddLoad(data.DataWs, 7, false, LoadEffectData.ePurpose.Common, 1);
            AddLoad(data.DataWs, 8, true, LoadEffectData.ePurpose.MaxCapacityCalculation, 1);
            AddLoad(data.DataWs, 9, true, LoadEffectData.ePurpose.Common, 99);
            fem.AnalysisModel = AnalysisModelK2.GetInstance(dir);

            fem.FullRegenerateCalcCases();

            // Inactive and max-capacity load effects are not analysed (the advanced module is not
            // licensed), nor one of no known forces.
            Assert.Equal(new[] { 3, 4 }, fem.CalcCases.Keys.OrderBy(k => k));
            var forces = fem.CalcCases[3].ForcesOnSegments;
            Assert.Equal(2, forces.Count);
            Assert.Equal((5, 0, -10.0, 2.0, 3.0, 4.0, 5.0, 6.0), (forces[0].BeamSegmentId, forces[0].Position, forces[0].N, forces[0].Qy, forces[0].Qz, forces[0].Mx, forces[0].My, forces[0].Mz));
            Assert.Equal((6, 1, 7.0), (forces[1].BeamSegmentId, forces[1].Position, forces[1].My));
            Assert.Equal("LE3", fem.GetLcname(3));
            Assert.Equal(Path.Combine(dir, "Archiv", data.ConnectionID.ToString(), "3", "SolverInput.nas"), fem.NasPaths[3]);
            Assert.Equal(Path.Combine(dir, "Archiv", data.ConnectionID.ToString(), "4", "SolverInput.nas"), fem.NasPaths[4]);

            WriteStatus(fem.NasPaths[3], "msg");
            WriteStatus(fem.NasPaths[4], "err");
            Assert.True(fem.AnalysisResultsReady(3));
            Assert.False(fem.AnalysisResultsReady(4));
            Assert.False(fem.AnalysisResultsReady(5));
            Assert.False(fem.AnalysisResultsReadyAll());
            WriteStatus(fem.NasPaths[4], "msg");
            Assert.True(fem.AnalysisResultsReadyAll());
        }

        [Fact]
        public void GetCalcCases_GivesAllCasesInOrderOrTheChosenOne_AndForFatigueTheReferenceCaseWithAnother()
        {
            var (fem, data) = Item();
            foreach (int id in new[] { 5, 3, 9 })
            {
                fem.CalcCases.Add(id, new ConnectionCalcCase { Id = id, Name = "LC" + id });
            }

            var chosen = new ConModeler.ConnectionPlugIn.CheckSetupData { CurrentExtremCaseItemData = (int)EditorPropertyEnums.eExtremities_CaseItem.LoadCase, ActualIdLoadCase = 9 };
            Assert.Equal(new[] { 3, 5, 9 }, fem.GetCalcCases(null).Keys);
            Assert.Equal(new[] { 9 }, fem.GetCalcCases(chosen).Keys);
            chosen.ActualIdLoadCase = 4;
            Assert.Empty(fem.GetCalcCases(chosen));

            // Fatigue: the first case is the reference; with it the last case, or the chosen one.
            data.DataWs.HeaderData.AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eFatigue;
            Assert.Equal(new[] { 5, 9 }, fem.GetCalcCases(null).Keys);
            chosen.ActualIdLoadCase = 3;
            Assert.Equal(new[] { 5, 3 }, fem.GetCalcCases(chosen).Keys);
            chosen.ActualIdLoadCase = 5;
            Assert.Equal(new[] { 5, 9 }, fem.GetCalcCases(chosen).Keys);
        }
    }
}
