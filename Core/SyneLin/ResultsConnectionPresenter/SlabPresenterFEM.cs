using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using CI.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace SyneLin.ResultsConnectionPresenter
{
    /// <summary>
    /// Draws one 2D element of a connection's analysis (a plate, or a concrete block's contact) into 2D
    /// scenes in its plane (ViewLCS: the plate's LCS, else the global axes): its finite elements filled
    /// with the colour of their mean value on SpectrumPresenter's scale over the element's range (a
    /// plate's equivalent stress, or its plastic strain for strain results; a block's contact stress, as
    /// the solver's result files give them), its outline and mesh, and the bolts, welds, anchors' cones
    /// and bearing areas drawn over them. Lengths are in metres, as the model's.
    /// </summary>
    public class SlabPresenterFEM
    {
        private static readonly Scene2D.Pen OutlinePen = new Scene2D.Pen(Colors.Black, 2);

        private static readonly Scene2D.Pen MeshPen = new Scene2D.Pen(Colors.Gray, 0.5);

        private static readonly Scene2D.Pen SelectedPen = new Scene2D.Pen(Colors.Red, 2);

        private static readonly Scene2D.Brush TextBrush = new Scene2D.Brush(Colors.Black);

        public SlabPresenterFEM(IElement2D element, IAnalysisModel analysisModel, IResultsData resultsData, IConnectionModel connectionModel, PaletteSettingData paletteSettings)
        {
            Element = element;
            AnalysisModel = analysisModel;
            ResultsData = resultsData;
            ConnectionModel = connectionModel;
            Plate = connectionModel?.AllPlates.Values.FirstOrDefault(p => p.UniqueId == element.Id);
            ViewLCS = Plate?.LCS ?? new Matrix44();
        }

        public IElement2D Element { get; }

        public IAnalysisModel AnalysisModel { get; }

        public IResultsData ResultsData { get; }

        public IConnectionModel ConnectionModel { get; }

        public IPlate Plate { get; }

        public IMatrix44 ViewLCS { get; set; }

        /// <summary>
        /// The plate a grid's fasteners are drawn on: the first plate it connects.
        /// </summary>
        public static IPlate Plate2DPresentation(IFastenerGrid grid)
        {
            return grid.Parts.Select(p => p.Plate).FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// Adds the closed polyline, in the plane of the LCS, to the scene.
        /// </summary>
        public static void AddPolyLine(Scene2D scene, IPolyLine3D polyline, IMatrix44 lcs)
        {
            if (polyline != null)
            {
                AddClosed(scene, GeomOperation.GetPoints(polyline).Select(p => To2D(lcs, p)).ToList(), OutlinePen);
            }
        }

        /// <summary>
        /// The finite elements filled with the colour of their mean value; the range drawn becomes the
        /// colour scale's that the legend shows.
        /// </summary>
        public Scene2D DrawIsobands(double opacity)
        {
            var scene = new Scene2D();
            var values = ElementValues();
            double min = values.Count > 0 ? values.Values.Min() : 0.0;
            double max = values.Count > 0 ? values.Values.Max() : 0.0;
            var global = ResultsData?.ResultsSettings?.ResultsSettingsGlobal;
            if (global != null && values.Count > 0)
            {
                global.ColorScaleMin = min;
                global.ColorScaleMax = max;
            }

            foreach (var element in FemElements())
            {
                Color color = values.TryGetValue(element.ID, out double value) ? SpectrumPresenter.GetColor(value, min, max) : Colors.LightGray;
                color.A = (byte)(255 * Math.Max(0.0, Math.Min(1.0, opacity)));
                scene.AddPolygon(Corners(element, null), new Scene2D.Brush(color), null);
            }

            return scene;
        }

        /// <summary>
        /// The element's outline and, where the results' settings ask for it, its mesh (moved by the
        /// nodes' displacements when deformed).
        /// </summary>
        public Scene2D DrawAnalysisModel(bool deformed, double lineThickness)
        {
            var scene = new Scene2D();
            if (Plate != null)
            {
                AddPolyLine(scene, Plate.Geometry?.Outline, ViewLCS);
            }

            if (ResultsData?.ResultsSettings?.ResultsSettingsGlobal?.DrawMesh == true)
            {
                var displacements = deformed ? new K2Results().NodesDxyzConnection(AnalysisModel, null, 0) : null;
                var pen = new Scene2D.Pen(MeshPen.Color, lineThickness * MeshPen.Thickness);
                foreach (var element in FemElements())
                {
                    AddClosed(scene, Corners(element, displacements), pen);
                }
            }

            return scene;
        }

        /// <summary>
        /// The fasteners of the grids on this element, the selected one in red, each with its force
        /// (kN) where asked for; the texts stay upright in a scene inserted turned by the angle.
        /// </summary>
        public Scene2D AddAdditionalEntitiesBolt(int selectedBolt, bool drawForces, IDictionary<int, Vector3D> boltForces, double angle, IAnalysisModel analysisModel)
        {
            var scene = new Scene2D();
            foreach (var grid in ConnectionModel.ConnectorGrids.Values.Where(g => g.Parts.Any(p => p.Plate?.UniqueId == Element.Id) || (g as IAnchorGrid)?.BasePlate?.UniqueId == Element.Id))
            {
                foreach (var fastener in grid.Fasteners)
                {
                    Point centre = To2D(ViewLCS, grid.LCS.TransformToGCS(fastener.PositionInGrid));
                    double radius = (fastener.Properties?.Diameter ?? 0.0) > 0 ? fastener.Properties.Diameter / 2 : 0.01;
                    AddClosed(scene, Circle(centre, radius), fastener.UniqueId == selectedBolt ? SelectedPen : OutlinePen);
                    if (drawForces && boltForces != null && boltForces.TryGetValue(fastener.UniqueId, out var force))
                    {
                        scene.AddText((force.Magnitude / 1000).ToString("0.0", CultureInfo.CurrentCulture) + " kN", radius, new Point(centre.X + radius, centre.Y + radius), -angle, Scene2D.TextAlign.Start, TextBrush);
                    }
                }
            }

            return scene;
        }

        /// <summary>
        /// The selected welds' lines.
        /// </summary>
        public Scene2D AddAdditionalEntitiesWeld(IList<int> selectedWelds)
        {
            var scene = new Scene2D();
            foreach (var weld in ConnectionModel.Welds.Values.Where(w => w != null && selectedWelds.Contains(w.UniqueId)))
            {
                var points = weld.Geometry?.CenterLine != null ? GeomOperation.GetPoints(weld.Geometry.CenterLine).Select(p => To2D(ViewLCS, p)).ToList() : new List<Point>();
                for (int i = 1; i < points.Count; i++)
                {
                    scene.AddLine(points[i - 1], points[i], SelectedPen);
                }
            }

            return scene;
        }

        /// <summary>
        /// The concrete cone of each anchor in the grids (of those with a force, where forces are
        /// given): its projected area, a square of 3 hef a side about the anchor, with the selected
        /// anchor's N0Rk,c (kN) and the group's total projected area (m2).
        /// </summary>
        public Scene2D DrawConeAreas(IEnumerable<IAnchorGrid> anchorGrids, int selectedBolt, IDictionary<int, Vector3D> boltForces, IDictionary<int, double> hefs, IDictionary<int, double> n0rks, double? ancMax)
        {
            var scene = new Scene2D();
            foreach (var grid in anchorGrids ?? Enumerable.Empty<IAnchorGrid>())
            {
                foreach (var anchor in grid.Fasteners)
                {
                    if (!hefs.TryGetValue(anchor.UniqueId, out double hef) || hef <= 0 || (boltForces != null && !boltForces.ContainsKey(anchor.UniqueId)))
                    {
                        continue;
                    }

                    Point centre = To2D(ViewLCS, grid.LCS.TransformToGCS(anchor.PositionInGrid));
                    double half = 1.5 * hef;
                    bool selected = anchor.UniqueId == selectedBolt;
                    var square = new[] { new Point(centre.X - half, centre.Y - half), new Point(centre.X + half, centre.Y - half), new Point(centre.X + half, centre.Y + half), new Point(centre.X - half, centre.Y + half) };
                    scene.AddPolygon(square, new Scene2D.Brush(Color.FromArgb(60, selected ? (byte)255 : (byte)128, 128, 0)), selected ? SelectedPen : MeshPen);
                    if (selected && n0rks != null && n0rks.TryGetValue(anchor.UniqueId, out double n0rk))
                    {
                        scene.AddText("N0Rk,c = " + (n0rk / 1000).ToString("0.0", CultureInfo.CurrentCulture) + " kN", hef / 10, new Point(centre.X - half, centre.Y - half), 0.0, Scene2D.TextAlign.TopRight, TextBrush);
                    }
                }
            }

            if (ancMax.HasValue && !scene.Bounds.IsEmpty)
            {
                scene.AddText("ANc = " + ancMax.Value.ToString("0.0000", CultureInfo.CurrentCulture) + " m2", scene.Bounds.Height / 20, scene.Bounds.TopLeft, 0.0, Scene2D.TextAlign.Start, TextBrush);
            }

            return scene;
        }

        /// <summary>
        /// The base plate's effective area (its region in the plate's axes, x turned where the plate and
        /// the block face opposite ways) with its size and the bearing width added about the plate.
        /// </summary>
        public Scene2D DrawEffArea(double addBearingWidth, double aeff, IRegion2D effArea, IPlate basePlate, short direction)
        {
            var scene = new Scene2D();
            AddRegion(scene, effArea, basePlate.LCS, direction, Color.FromArgb(80, 0, 0, 255));
            if (!scene.Bounds.IsEmpty)
            {
                double height = scene.Bounds.Height / 15;
                scene.AddText("Aeff = " + (aeff * 1e6).ToString("0", CultureInfo.CurrentCulture) + " mm2", height, scene.Bounds.BottomLeft, 0.0, Scene2D.TextAlign.Start, TextBrush);
                scene.AddText("c = " + (addBearingWidth * 1e3).ToString("0.0", CultureInfo.CurrentCulture) + " mm", height, new Point(scene.Bounds.Left, scene.Bounds.Bottom + (1.5 * height)), 0.0, Scene2D.TextAlign.Start, TextBrush);
            }

            return scene;
        }

        /// <summary>
        /// The concrete block's supporting regions (in the block's axes) and the compression centre,
        /// crossed.
        /// </summary>
        public Scene2D DrawSupportAreas(IAnchorGrid anchorGrid, System.Windows.Media.Media3D.Point3D compressionCenter, IList<IRegion2D> supportingRegions, CodeType codeType)
        {
            var scene = new Scene2D();
            IMatrix44 blockLCS = anchorGrid.ConcreteBlock?.LCS ?? ViewLCS;
            foreach (var region in supportingRegions)
            {
                AddRegion(scene, region, blockLCS, 1, Color.FromArgb(80, 0, 160, 0));
            }

            Point centre = To2D(ViewLCS, blockLCS.TransformToGCS(new Point3D(compressionCenter.X, compressionCenter.Y, compressionCenter.Z)));
            double size = scene.Bounds.IsEmpty ? 0.01 : Math.Max(scene.Bounds.Width, scene.Bounds.Height) / 20;
            scene.AddLine(new Point(centre.X - size, centre.Y - size), new Point(centre.X + size, centre.Y + size), SelectedPen);
            scene.AddLine(new Point(centre.X - size, centre.Y + size), new Point(centre.X + size, centre.Y - size), SelectedPen);
            return scene;
        }

        /// <summary>
        /// The supporting regions with the base plate's effective area, outlined.
        /// </summary>
        public Scene2D DrawSupportAreasEffAreaStressCoeff(IAnchorGrid anchorGrid, System.Windows.Media.Media3D.Point3D compressionCenter, IList<IRegion2D> supportingRegions, CodeType codeType, IRegion2D effArea)
        {
            var scene = DrawSupportAreas(anchorGrid, compressionCenter, supportingRegions, codeType);
            AddRegion(scene, effArea, anchorGrid.BasePlate?.LCS ?? ViewLCS, 1, Colors.Transparent);
            return scene;
        }

        private IEnumerable<IFemElement2D> FemElements()
        {
            return AnalysisModel != null && AnalysisModel.MapStructuralElem2D.TryGetValue(Element.Id, out var elements) ? elements : Enumerable.Empty<IFemElement2D>();
        }

        /// <summary>
        /// The mean value of each finite element's nodes, by element.
        /// </summary>
        private IDictionary<int, double> ElementValues()
        {
            var means = new Dictionary<int, double>();
            if (AnalysisModel == null)
            {
                return means;
            }

            var reader = new K2Results { ResultSettings = ResultsData?.ResultsSettings };
            var values = Plate == null ? reader.ContactStresses(AnalysisModel) : reader.PlateStrains(AnalysisModel);
            var type = ResultsData?.ResultsSettings?.TypeResults;
            int index = Plate != null && (type == TypeResults.StrainsOnNode || type == TypeResults.StrainsOnXfem) ? 1 : 0;
            foreach (var element in FemElements())
            {
                if (values.TryGetValue(element.ID, out var nodes))
                {
                    var read = nodes.Values.Where(v => v.Length > index).Select(v => (double)v[index]).ToList();
                    if (read.Count > 0)
                    {
                        means[element.ID] = read.Average();
                    }
                }
            }

            return means;
        }

        private IList<Point> Corners(IFemElement2D element, IDictionary<int, IPoint3D> displacements)
        {
            var corners = new List<Point>();
            foreach (int node in element.Nodes)
            {
                if (AnalysisModel.MapedNodes.TryGetValue(node, out var point))
                {
                    if (displacements != null && displacements.TryGetValue(node, out var d))
                    {
                        point = new Point3D(point.X + d.X, point.Y + d.Y, point.Z + d.Z);
                    }

                    corners.Add(To2D(ViewLCS, point));
                }
            }

            return corners;
        }

        private void AddRegion(Scene2D scene, IRegion2D region, IMatrix44 lcs, short direction, Color fill)
        {
            if (region?.Outline == null)
            {
                return;
            }

            foreach (var polyline in new[] { region.Outline }.Concat(region.Openings))
            {
                var points = PolyLine2D.GetPoints(polyline).Select(p => To2D(ViewLCS, lcs.TransformToGCS(new Point3D(direction * p.Y, p.Z, 0)))).ToList();
                if (polyline == region.Outline)
                {
                    scene.AddPolygon(points, new Scene2D.Brush(fill), OutlinePen);
                }
                else
                {
                    AddClosed(scene, points, OutlinePen);
                }
            }
        }

        private static Point To2D(IMatrix44 lcs, IPoint3D point)
        {
            var local = lcs.TransformToLCS(point);
            return new Point(local.X, local.Y);
        }

        private static IList<Point> Circle(Point centre, double radius)
        {
            return Enumerable.Range(0, 16).Select(i => new Point(centre.X + (radius * Math.Cos(i * Math.PI / 8)), centre.Y + (radius * Math.Sin(i * Math.PI / 8)))).ToList();
        }

        private static void AddClosed(Scene2D scene, IList<Point> points, Scene2D.Pen pen)
        {
            for (int i = 0; i < points.Count && points.Count > 1; i++)
            {
                scene.AddLine(points[i], points[(i + 1) % points.Count], pen);
            }
        }
    }
}
