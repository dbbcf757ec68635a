using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Geometry3D;
using CI.SceneDrw2D;
using GALVENO.Results;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The diagrams of stresses along a line of a connection's checks, drawn into 2D scenes: a weld's
    /// stresses (check numbers 0, 1, 2: sigma_perp, tau_perp, tau_par; 3: the equivalent stress, red
    /// where it passes the weld's resistance) and a stress diagram's points (distance, stress). Each is
    /// a result diagram (its positions, one series of values, its labels), scaled so that its largest
    /// value is drawn a quarter of its length high, then drawn: its base line, the values hatched
    /// across to it and labelled (MPa) at the extremes.
    /// </summary>
    public interface IConItemWeldPresentation
    {
        void GetGraphWeldDiagrams(WeldCheckResData weldCheckResult, IList<Tuple<Scene2D, double, IResultsBeamDrawData3D>> diagrams, IList<int> checkNumbers);

        void CalcScaleWeldDiagrams(WeldCheckResData weldCheckResult, IList<Tuple<Scene2D, double, IResultsBeamDrawData3D>> diagrams, IList<int> checkNumbers);

        void FillSceneGetGraphWeldDiagrams(WeldCheckResData weldCheckResult, IList<Tuple<Scene2D, double, IResultsBeamDrawData3D>> diagrams, IList<int> checkNumbers);

        /// <summary>
        /// The diagram of the points (distance, stress), the given number of its largest values
        /// labelled.
        /// </summary>
        IResultsBeamDrawData3D GetGrapStressDiagram(IList<double[]> stressDiagram, int labels);

        void CalcScaleStressDiagrams(IList<double[]> stressDiagram, IResultsBeamDrawData3D diagram);

        void FillSceneGrapStressDiagrams(IResultsBeamDrawData3D diagram, Scene2D scene, IList<int> series);
    }

    /// <inheritdoc cref="IConItemWeldPresentation"/>
    public class ConItemWeldPresentation : IConItemWeldPresentation
    {
        private const double Height = 0.25;

        private static readonly string[] Captions = { "σ⊥", "τ⊥", "τ∥", "σw,Ed" };

        private readonly IConItemFEM conItemFEM;

        private readonly Dictionary<IResultsBeamDrawData3D, double> scales = new Dictionary<IResultsBeamDrawData3D, double>();

        public ConItemWeldPresentation(IConItemFEM conItemFEM)
        {
            this.conItemFEM = conItemFEM;
        }

        /// <summary>
        /// A diagram for each check number of the weld's stresses at its nodes, at their distance along
        /// the weld.
        /// </summary>
        public void GetGraphWeldDiagrams(WeldCheckResData weldCheckResult, IList<Tuple<Scene2D, double, IResultsBeamDrawData3D>> diagrams, IList<int> checkNumbers)
        {
            var nodes = conItemFEM?.AnalysisModel?.MapedNodes;
            foreach (int check in checkNumbers)
            {
                var diagram = NewDiagram();
                int index = check < 3 ? check : 4;
                double distance = 0.0;
                IPoint3D previous = null;
                foreach (var node in weldCheckResult.ForcesAllItems.Values.SelectMany(item => item))
                {
                    if (nodes != null && nodes.TryGetValue(node.Key, out var point))
                    {
                        distance += previous == null ? 0.0 : GeomOperation.Distance(previous, point);
                        previous = point;
                    }

                    if (node.Value.Length > index)
                    {
                        diagram.AddDx(distance);
                        diagram.AddPoint(0, new double[] { node.Value[index] });
                    }
                }

                diagram.LimitValue = check == 3 ? weldCheckResult.EquivalentStressResistance : 0.0;
                LabelLargest(diagram, 2);
                diagrams.Add(Tuple.Create(new Scene2D(), 0.0, (IResultsBeamDrawData3D)diagram));
            }
        }

        /// <summary>
        /// One scale for all the diagrams, so that they compare.
        /// </summary>
        public void CalcScaleWeldDiagrams(WeldCheckResData weldCheckResult, IList<Tuple<Scene2D, double, IResultsBeamDrawData3D>> diagrams, IList<int> checkNumbers)
        {
            var all = diagrams.Select(d => (ResultsBeamDrawData3D)d.Item3).ToList();
            double scale = Scale(all.SelectMany(Values).ToList(), all.Select(Length).DefaultIfEmpty(0.0).Max());
            for (int i = 0; i < diagrams.Count; i++)
            {
                diagrams[i] = Tuple.Create(diagrams[i].Item1, scale, diagrams[i].Item3);
            }
        }

        public void FillSceneGetGraphWeldDiagrams(WeldCheckResData weldCheckResult, IList<Tuple<Scene2D, double, IResultsBeamDrawData3D>> diagrams, IList<int> checkNumbers)
        {
            for (int i = 0; i < diagrams.Count; i++)
            {
                int check = i < checkNumbers.Count ? checkNumbers[i] : -1;
                Draw(diagrams[i].Item1, (ResultsBeamDrawData3D)diagrams[i].Item3, 0, diagrams[i].Item2, check >= 0 && check < Captions.Length ? Captions[check] : null);
            }
        }

        public IResultsBeamDrawData3D GetGrapStressDiagram(IList<double[]> stressDiagram, int labels)
        {
            var diagram = NewDiagram();
            foreach (var point in (stressDiagram ?? new List<double[]>()).Where(p => p.Length > 1))
            {
                diagram.AddDx(point[0]);
                diagram.AddPoint(0, new[] { point[1] });
            }

            LabelLargest(diagram, labels);
            return diagram;
        }

        public void CalcScaleStressDiagrams(IList<double[]> stressDiagram, IResultsBeamDrawData3D diagram)
        {
            var data = (ResultsBeamDrawData3D)diagram;
            scales[diagram] = Scale(Values(data).ToList(), Length(data));
        }

        public void FillSceneGrapStressDiagrams(IResultsBeamDrawData3D diagram, Scene2D scene, IList<int> series)
        {
            var data = (ResultsBeamDrawData3D)diagram;
            double scale = scales.TryGetValue(diagram, out double s) ? s : Scale(Values(data).ToList(), Length(data));
            foreach (int one in series)
            {
                Draw(scene, data, one, scale, null);
            }
        }

        private ResultsBeamDrawData3D NewDiagram()
        {
            var results = conItemFEM?.ResultsData;
            return new ResultsBeamDrawData3D(null, conItemFEM?.AnalysisModel, results, results?.ResultsSettings?.ActResultsProp);
        }

        private static IEnumerable<double> Values(ResultsBeamDrawData3D diagram)
        {
            for (int i = 0; i < diagram.NumDx(); i++)
            {
                double[] value = null;
                if (diagram.GetVal(i, 0, ref value))
                {
                    yield return value[0];
                }
            }
        }

        private static double Length(ResultsBeamDrawData3D diagram)
        {
            return diagram.NumDx() > 0 ? diagram.GetDx(diagram.NumDx() - 1) - diagram.GetDx(0) : 0.0;
        }

        private static double Scale(IList<double> values, double length)
        {
            double largest = values.Select(Math.Abs).DefaultIfEmpty(0.0).Max();
            return largest > 0.0 ? Height * length / largest : 0.0;
        }

        private static void LabelLargest(ResultsBeamDrawData3D diagram, int count)
        {
            var values = Values(diagram).ToList();
            foreach (int i in Enumerable.Range(0, values.Count).OrderByDescending(i => Math.Abs(values[i])).Take(count))
            {
                diagram.SetLabel(i, 0, true);
            }
        }

        private static void Draw(Scene2D scene, ResultsBeamDrawData3D diagram, int series, double scale, string caption)
        {
            int count = diagram.NumDx();
            if (count == 0)
            {
                return;
            }

            double textHeight = Math.Max(Length(diagram), 1e-3) / 30;
            var basePen = new Scene2D.Pen(Colors.Black, 1);
            var text = new Scene2D.Brush(Colors.Black);
            scene.AddLine(new Point(diagram.GetDx(0), 0), new Point(diagram.GetDx(count - 1), 0), basePen);
            Point? previous = null;
            for (int i = 0; i < count; i++)
            {
                double[] value = null;
                if (!diagram.GetVal(i, series, ref value))
                {
                    continue;
                }

                var top = new Point(diagram.GetDx(i), value[0] * scale);
                bool over = diagram.LimitValue > 0 && value[0] > diagram.LimitValue;
                var pen = new Scene2D.Pen(over ? Colors.Red : diagram.ColorLine, 1);
                scene.AddLine(new Point(top.X, 0), top, pen);
                if (previous.HasValue)
                {
                    scene.AddLine(previous.Value, top, pen);
                }

                bool label = false;
                diagram.GetLabel(i, series, ref label);
                if (label)
                {
                    scene.AddText((value[0] / 1e6).ToString("0.0", CultureInfo.CurrentCulture), textHeight, top, 0.0, Scene2D.TextAlign.Start, text);
                }

                previous = top;
            }

            if (caption != null)
            {
                scene.AddText(caption, textHeight, new Point(diagram.GetDx(0), scene.Bounds.Bottom + textHeight), 0.0, Scene2D.TextAlign.Start, text);
            }
        }
    }
}
