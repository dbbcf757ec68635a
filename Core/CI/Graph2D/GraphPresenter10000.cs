// Stands in for the vendor's 2D graph presenter (a renderer, not rebuilt here): it keeps the graph's
// settings and points as the reports set them, and presents nothing into the scene.
using System.Collections.Generic;
using System.Windows.Media;
using CI.SceneDrw2D;
using GALVENO.Results;

namespace CI.Graph2D
{
    public class GraphPresenter10000
    {
        public GraphPresenter10000(double height, double width)
        {
            Height = height;
            Width = width;
        }

        public double Height { get; }

        public double Width { get; }

        /// <summary>
        /// Draws the graph into the scene; the stand-in draws nothing.
        /// </summary>
        public void Prezent(MultipleDataGraph2D graph, Scene2D scene)
        {
        }

        /// <summary>
        /// Several graphs (axes) over one stationing, each with one function per load case.
        /// </summary>
        public abstract class MultipleDataGraph2D
        {
            private readonly Dictionary<int, SingleDataGraph2D10000> axes = new Dictionary<int, SingleDataGraph2D10000>();

            public GraphSettings Settings { get; } = new GraphSettings();

            public SingleDataGraph2D10000 GetDataGraph2DAxe(int axe)
            {
                if (!axes.TryGetValue(axe, out var graph))
                {
                    axes[axe] = graph = new SingleDataGraph2D10000();
                }
                return graph;
            }

            /// <summary>
            /// Appends the point to the function of the case on the axe and returns its index there.
            /// </summary>
            public int AddValue(int axe, int caseIndex, PointGraph2D point)
            {
                var functions = GetDataGraph2DAxe(axe).Function;
                if (!functions.TryGetValue(caseIndex, out var function))
                {
                    functions[caseIndex] = function = new FunctionGraph2D();
                }
                return function.Add(point);
            }
        }

        public class GraphSettings
        {
            public double SizeTextFunction { get; set; }
            public double SizeTextLeftAxe { get; set; }
            public double SizeTextStaniceni { get; set; }
            public double SizePenMain { get; set; }
            public TypeHatch TypeHatch { get; set; }
            public TypeStationing TypeStationing { get; set; }
            public bool ExLeftAxe { get; set; }
            public ResultsExtreme Extrem { get; set; }
            public SectionExtreme TypeSectionExtreme { get; set; }
            public bool OneScale { get; set; }
            public Color ColorPenAxe { get; set; }
            public Color ColorPenStaniceni { get; set; }
        }
    }
}
