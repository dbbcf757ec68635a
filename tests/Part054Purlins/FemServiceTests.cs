using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using GALVENO.Results;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054Purlins
{
    public class FemServiceTests : IDisposable
    {
        private const double Span = 6.0;
        private const double Q = -1000.0;
        private const double Ix = 4e-6;
        private readonly string dir = Directory.CreateTempSubdirectory("femservice").FullName;
        private IStructuralModel model;
        private readonly List<IMember1D> members = new List<IMember1D>();
        private readonly List<IPointSupportNode> supports = new List<IPointSupportNode>();
        private readonly List<IElement1D> elements = new List<IElement1D>();
        private ILoadCase loadCase;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private sealed class Section : ICrossSection, ICssCharacteristics
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public ICssCharacteristics CssCharact { get => this; set { } }
            public ICssComponents Components => null;
            public double A { get; set; } = 1e-3;
            public double Ix { get; set; } = FemServiceTests.Ix;
            public ICrossSection Scaled(double factor) => new Section { Ix = Ix * factor };
            public double Iy { get; set; } = 1e-7;
            public double It { get; set; } = 1e-9;
        }

        /// <summary>
        /// A line of members of the given spans on supports held in Z, the first also in X, with a
        /// uniform load on every span.
        /// </summary>
        private IServiceInputParam Line(params double[] spans)
        {
            IServiceInputParam param = ServicesHelper.GetServiceInputParam(dir);
            model = param.StructuralModel;
            model.ContainerStorage.BeginTransaction();
            model.MaterialFactory.CreateMatSteel(235e6, 210e9);
            IPoint3D beg = model.GeomItemFactory.CreatePoint(0, 0, 0);
            loadCase = model.LoadingFactory.CreateLoadCase(1);
            AddSupport(beg, true);
            double x = 0;
            foreach (double span in spans)
            {
                x += span;
                IPoint3D end = model.GeomItemFactory.CreatePoint(x, 0, 0);
                IElement1D element = model.StructureItemFactory.CreateElement1D();
                element.LineSegment = model.GeomItemFactory.CreateLineSegment(beg, end);
                element.CrossSectionBegin = element.CrossSectionEnd = new Section();
                elements.Add(element);
                IMember1D member = model.StructureItemFactory.CreateMember1D();
                member.Elements1D.Add(element);
                member.Recomputation(model.GeomItemFactory);
                members.Add(member);
                ILoadOnLine load = model.LoadingFactory.CreateLoadOnLine();
                load.GeometryPolyLine = member.Geometry;
                load.RelativeBeginPosition = 0;
                load.RelativeEndPosition = 1;
                load.Bimp = load.Eimp = new LoadImpulse(0, 0, Q);
                loadCase.LoadsOnLine.Add(load);
                AddSupport(end, false);
                beg = end;
            }
            model.ContainerStorage.EndTransaction();
            return param;
        }

        private void AddSupport(IPoint3D point, bool holdX)
        {
            IPointSupportNode support = model.StructureItemFactory.CreatePointSupportNode();
            support.GeoPoint = point;
            support.SupportTypeZ = support.SupportTypeY = support.SupportTypeRX = SupportTypeInDirrection.Rigid;
            support.SupportTypeX = holdX ? SupportTypeInDirrection.Rigid : SupportTypeInDirrection.Free;
            supports.Add(support);
        }

        private float[] Value(IServiceInputParam param, TypeResults type, int member, double dx)
        {
            return Value(param, type, members[member], FEMIdent.NotUseInx, dx);
        }

        private float[] Value(IServiceInputParam param, TypeResults type, IModelItem item, FEMIdent ident, double dx = 0)
        {
            IFemResultsProvider provider = param.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(param, type);
            provider.ReadResultsFromSolver(new ResultsSettings { TypeResults = type, ResultsSettingsGlobal = new ResultsSettingsGlobal() }, null);
            var combi = new CombiDescription();
            combi.CombiRule.Add(new CombiCoefficient(1f, 0, loadCase));
            provider.GetResultsVal(type, item, ident, dx, ref combi, out float[] values);
            return values;
        }

        [Fact]
        public void TwoEqualSpansGiveTheContinuousBeamForces()
        {
            IServiceInputParam param = Line(Span, Span);

            new FemService().Calculate(param);

            double w = -Q;
            Assert.True(model.AnalysisModelManagerData.AnalysisModelDescriptorData.AnalysisDone);
            IFemResultsProvider forces = param.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(param, TypeResults.EUTInternalForces);
            int last = forces.GetNumSection(members[0]) - 1;
            IIdentSection end = null;
            forces.GetDx(TypeResults.EUTInternalForces, members[0], new FEMIdent(true, last), ref end);
            Assert.Equal(Span, end.GetDx(), 6);
            Assert.Equal(-w * Span * Span / 8, Value(param, TypeResults.EUTInternalForces, members[0], new FEMIdent(true, last))[4], 0);
            Assert.Equal(3 * w * Span / 8, Value(param, TypeResults.EUTInternalForces, members[0], new FEMIdent(true, 0))[2], 0);
            Assert.Equal(3 * w * Span / 8, Value(param, TypeResults.EUTReactions, supports[0], FEMIdent.NotUseInx)[2], 0);
            Assert.Equal(10 * w * Span / 8, Value(param, TypeResults.EUTReactions, supports[1].GeoPoint, FEMIdent.NotUseInx)[2], 0);
            // Deflection of a propped cantilever at 0.4 L: 0.4 (1 - 3 * 0.16 + 2 * 0.064) w L^4 / (48 E I).
            double deflection = Value(param, TypeResults.EUTDeformations, members[0], FEMIdent.NotUseInx, 0.4 * Span)[2];
            Assert.Equal(-0.0054 * w * Math.Pow(Span, 4) / (210e9 * Ix), deflection, 6);
        }
    
        [Fact]
        public void TwoStageAnalysisTakesForcesFromTheFirstStiffnessesAndDeflectionsFromTheSecond()
        {
            IServiceInputParam param = Line(Span, 4.0);
            var forcesStiffness = new Dictionary<IElement1D, ICrossSection> { [elements[0]] = new Section().Scaled(2), [elements[1]] = new Section() };
            var deflectStiffness = new Dictionary<IElement1D, ICrossSection> { [elements[0]] = new Section(), [elements[1]] = new Section() };

            new FemService().Calculate(param, forcesStiffness, deflectStiffness);
            float moment = Value(param, TypeResults.EUTInternalForces, 1, 0)[4];
            float deflection = Value(param, TypeResults.EUTDeformations, 0, 3.0)[2];
            new FemService().Calculate(param);

            // Three-moment equation over the middle support: 2 M (L1/I1 + L2/I2) = -w/4 (L1^3/I1 + L2^3/I2).
            double w = -Q;
            Assert.Equal(-w / 4 * (216 / 2.0 + 64) / (2 * (6 / 2.0 + 4)), moment, 1);
            Assert.Equal(-w / 4 * (216 + 64) / (2 * (6 + 4.0)), Value(param, TypeResults.EUTInternalForces, 1, 0)[4], 1);
            Assert.Equal(Value(param, TypeResults.EUTDeformations, 0, 3.0)[2], deflection, 6);
        }

        [Fact]
        public void AModelThatNothingHoldsInOneDirectionIsRefused()
        {
            IServiceInputParam param = Line(Span, Span);
            supports[0].SupportTypeX = SupportTypeInDirrection.Free;

            // No support holds the line along X: the solver names the free direction, changes nothing.
            var error = Assert.Throws<InvalidOperationException>(() => new FemService().Calculate(param));
            Assert.EndsWith(") in X.", error.Message);
            Assert.Null(param.ProjectResultManager);
        }

        [Fact]
        public void SectionWithoutStiffnessLeavesTheAnalysisUnsolved()
        {
            IServiceInputParam param = Line(Span);
            var stiffness = new Dictionary<IElement1D, ICrossSection> { [elements[0]] = new Section().Scaled(0) };

            Assert.Throws<ArgumentNullException>(() => new FemService().Calculate(null));
            Assert.Throws<InvalidOperationException>(() => new FemService().Calculate(param, stiffness));
            Assert.Null(param.ProjectResultManager);
        }
    }
}
