using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using PrideZa.Plugin.Utilities;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using Unity;
using Xunit;

namespace ZalveVan.Tests.Part025
{
    public class PlateEditorTests
    {
        /// <summary>
        /// Makes the stiffener's plate from its parameters, a 0.2 m square in the global XY plane
        /// from (1, 0, 0), in place of the stiffener's geometry, which computes with WPF's 3D types.
        /// </summary>
        private sealed class SquarePlate : IConnectionCommand
        {
            public object Execute(IScriptExecutionContext context, object param, IConnectionModel model)
            {
                var outline = new PolyLine3D();
                var corners = new[] { new Point3D(1, 0, 0), new Point3D(1.2, 0, 0), new Point3D(1.2, 0.2, 0), new Point3D(1, 0.2, 0) };
                for (int i = 0; i < 4; i++)
                {
                    outline.Add(new LineSegment3D(corners[i], corners[(i + 1) % 4]));
                }
                var plate = new Plate { Id = 10, Name = "STIFF1", PartType = ConnectionPartType.Stiffener, Parameters = param, Region = new PlateRegion(new Region3D(outline)) };
                plate.LCS = new Matrix44(new Point3D(1, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));
                model.Plates.Add(plate.Id, plate);
                return plate;
            }
        }

        /// <summary>The stiffener operation 9 run as a connection's step, its data carrying the editor's triangle for plates of the given kind.</summary>
        private static Plate Stiffener(ConnectionPartType editorKind)
        {
            var container = new UnityContainer();
            ConnectionRegistration.RegisterAll(container);
            container.RegisterType<IConnectionCommand, SquarePlate>(typeof(StiffenerCommand).ConnectionTypeID().ToString());
            var builder = new ConnectionBuilder(new ScriptEngineFactory(), new ConnectionCommandFactory(container));
            var data = new StiffenerData { OperationId = 9 };
            data.PlateEditorData.Add(new PlateEditorData { PartType = editorKind, Outline = new List<double[]> { new[] { 0.0, 0.0 }, new[] { 0.1, 0.0 }, new[] { 0.0, 0.1 } }, PlateEditorSourceItems = { 10 } });
            var model = new ConnectionModel();
            var context = new ScriptExecutionContext { Model = model };
            using (var engine = new ScriptEngineFactory().CreateScriptEngine(context, model))
            {
                Assert.NotNull(builder.ExecuteStep(engine, typeof(StiffenerCommand).ConnectionTypeID(), data, new ConnectionData(), model));
            }
            Assert.Empty(context.NonConformities);
            return (Plate)model.Plates[10];
        }

        [Fact]
        public void EditorOutline_ReplacesTheOutlineOfThePlatesOfItsKind()
        {
            var edited = Stiffener(ConnectionPartType.Stiffener).Region.Outline.Segments.Select(s => s.StartPoint).ToList();
            Assert.Equal(3, edited.Count);
            Assert.Equal(new[] { 1.0, 1.1, 1.0 }, edited.Select(p => System.Math.Round(p.X, 9)));
            Assert.Equal(new[] { 0.0, 0.0, 0.1 }, edited.Select(p => System.Math.Round(p.Y, 9)));

            // An editor of another kind (not undefined) leaves a plate that is no base plate as it was made.
            Assert.Equal(4, Stiffener(ConnectionPartType.Flange).Region.Outline.Segments.Count);
        }
    }
}
