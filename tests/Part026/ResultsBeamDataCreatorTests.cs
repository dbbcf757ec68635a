using System.Collections.Generic;
using System.IO;
using AnalysisModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Purlins;
using SyneLin.ResultsConnection;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class ResultsBeamDataCreatorTests : System.IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("beamendforces").FullName;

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
            public double Ix { get; set; } = 4e-6;
            public ICrossSection Scaled(double factor) => new Section { Ix = Ix * factor };
            public double Iy { get; set; } = 1e-7;
            public double It { get; set; } = 1e-9;
        }

        private sealed class Results : IResultsData
        {
            public IResultsSettings ResultsSettings { get; set; }
            public void ClearValues() { }
        }

        [Fact]
        public void BeamEndForces_TakeEachConnectorsMembersEnvelopeAtTheirEnd()
        {
            // A 6 m beam on two supports, loaded 1 kN/m down in case 1 and 2 kN/m up in case 2.
            IServiceInputParam param = ServicesHelper.GetServiceInputParam(dir);
            IStructuralModel model = param.StructuralModel;
            model.ContainerStorage.BeginTransaction();
            model.MaterialFactory.CreateMatSteel(235e6, 210e9);
            IPoint3D beg = model.GeomItemFactory.CreatePoint(0, 0, 0);
            IPoint3D end = model.GeomItemFactory.CreatePoint(6, 0, 0);
            IElement1D element = model.StructureItemFactory.CreateElement1D();
            element.LineSegment = model.GeomItemFactory.CreateLineSegment(beg, end);
            element.CrossSectionBegin = element.CrossSectionEnd = new Section();
            IMember1D member = model.StructureItemFactory.CreateMember1D();
            member.Elements1D.Add(element);
            member.Recomputation(model.GeomItemFactory);
            var cases = new List<ILoadCase>();
            foreach (double q in new[] { -1000.0, 2000.0 })
            {
                ILoadCase loadCase = model.LoadingFactory.CreateLoadCase(cases.Count + 1);
                ILoadOnLine load = model.LoadingFactory.CreateLoadOnLine();
                load.GeometryPolyLine = member.Geometry;
                load.RelativeEndPosition = 1;
                load.Bimp = load.Eimp = new LoadImpulse(0, 0, q);
                loadCase.LoadsOnLine.Add(load);
                cases.Add(loadCase);
            }
            foreach (IPoint3D point in new[] { beg, end })
            {
                IPointSupportNode support = model.StructureItemFactory.CreatePointSupportNode();
                support.GeoPoint = point;
                support.SupportTypeZ = support.SupportTypeY = support.SupportTypeRX = SupportTypeInDirrection.Rigid;
                support.SupportTypeX = point == beg ? SupportTypeInDirrection.Rigid : SupportTypeInDirrection.Free;
            }
            model.ContainerStorage.EndTransaction();
            new FemService().Calculate(param);

            IAnalysisModel analysisModel = param.AnalysisModel;
            analysisModel.MapConnectorElement[7] = new List<int> { member.Id };
            IFemResultsProvider reader = param.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(param, TypeResults.EUTInternalForces);
            var settings = new ResultsSettings { TypeResults = TypeResults.EUTInternalForces, ResultsSettingsGlobal = new ResultsSettingsGlobal() };
            // Its constructors name a WPF converter, which the tests cannot reference.
            settings.ActResultsProp = (ResultsProperty)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(ResultsProperty));
            var forces = new Dictionary<int, IList<float[]>>();

            ResultsBeamDataCreator.BeamEndForces(analysisModel, new Dictionary<int, IMember1D> { [member.Id] = member }, new Results { ResultsSettings = settings }, reader, forces);

            // The last section, in the case whose values there are the larger: case 2.
            var values = new List<float[]>();
            foreach (ILoadCase loadCase in cases)
            {
                var combi = new CombiDescription();
                combi.CombiRule.Add(new CombiCoefficient(1f, 0, loadCase));
                reader.GetResultsVal(TypeResults.EUTInternalForces, member, new FEMIdent(true, reader.GetNumSection(member) - 1), 0, ref combi, out float[] caseValues);
                values.Add(caseValues);
            }
            float[] end7 = Assert.Single(forces[7]);
            Assert.Equal(values[1], end7);
            Assert.Equal(-2 * values[0][2], end7[2], 1);
            Assert.NotEqual(0, end7[2]);
        }
    }
}
