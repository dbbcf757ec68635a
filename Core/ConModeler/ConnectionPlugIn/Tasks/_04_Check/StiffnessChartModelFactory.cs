using System.Collections.Generic;
using CI.Common.Models;
using SyneLin.Controls.CartesianChart.Model;

namespace ConModeler.ConnectionPlugIn.Tasks._04_Check
{
    /// <summary>
    /// The diagrams of a connection's stiffness and capacity analyses: a member's moment against its
    /// rotation with the classification's bounds (rigid above Sj,R, pinned below Sj,P), its torsion against its twist, its normal
    /// force against its deformation, and the share of the load the connection carried.
    /// </summary>
    public static class StiffnessChartModelFactory
    {
        public static CartesianChartModel CreateMomentStiffnessDiagram(string title, StiffnessChekData data)
        {
            double phi = data.RyzCapacity > 0 ? data.RyzCapacity : data.Ryz;
            var model = Chart(title, "φ [rad]", "M [Nm]");
            model.Elements.Add(Series(data.Name, (0, 0), (data.Ryz, data.Myz), (phi, data.NMjrd)));
            model.Elements.Add(Series("Sj,ini", (0, 0), (data.Sjini > 0 ? data.NMjrd / data.Sjini : 0, data.NMjrd)));
            model.Elements.Add(Series("Sj,R", (0, 0), (data.KyzLimitRigid > 0 ? data.NMjrd / data.KyzLimitRigid : 0, data.NMjrd)));
            model.Elements.Add(Series("Sj,P", (0, 0), (phi, data.KyzLimitPinned * phi)));
            return model;
        }

        /// <summary>
        /// The torsional moment against the twist: the classification's bounds hold for bending only,
        /// so the diagram has the member's curve and its initial stiffness.
        /// </summary>
        public static CartesianChartModel CreateMomentStiffnessDiagramx(string title, StiffnessChekData data)
        {
            var model = Chart(title, "φ [rad]", "M [Nm]");
            model.Elements.Add(Series(data.Name, (0, 0), (data.Ryz, data.Myz), (data.RyzCapacity > 0 ? data.RyzCapacity : data.Ryz, data.NMjrd)));
            model.Elements.Add(Series("Sj,ini", (0, 0), (data.Sjini > 0 ? data.NMjrd / data.Sjini : 0, data.NMjrd)));
            return model;
        }

        public static CartesianChartModel CreateNormalForceStiffnessDiagram(string title, StiffnessChekData data)
        {
            var model = Chart(title, "δ [m]", "N [N]");
            model.Elements.Add(Series(data.Name, (0, 0), (data.Dx, data.Nx)));
            model.Elements.Add(Series("Nj,Rd", (0, data.NMjrd), (data.Dx, data.NMjrd)));
            return model;
        }

        public static CartesianChartModel CreateCapacityDiagram(string title, AnalysisCheckResData data)
        {
            var model = Chart(title, string.Empty, "%");
            model.Elements.Add(Series(data.LoadCase, (0, 0), (1, data.AppliedLoadPercentage * 100)));
            return model;
        }

        private static CartesianChartModel Chart(string title, string xTitle, string yTitle)
        {
            var model = new CartesianChartModel();
            model.Elements.Add(new CartesianChartModel.ChartTitle { Title = title });
            model.Elements.Add(new CartesianChartModel.Axis { Title = xTitle, AxisIndentification = CartesianChartModel.Axis.AxisIdent.XBottom, ShowLabels = true });
            model.Elements.Add(new CartesianChartModel.Axis { Title = yTitle, AxisIndentification = CartesianChartModel.Axis.AxisIdent.YLeft, ShowLabels = true });
            return model;
        }

        private static CartesianChartModel.Series Series(string caption, params (double X, double Y)[] points)
        {
            var nodes = new List<IChartPoint>();
            foreach (var point in points)
            {
                nodes.Add(new XYChartPoint(point.X, point.Y));
            }

            return new CartesianChartModel.Series { LegendCaption = caption, Nodes = nodes };
        }
    }
}
