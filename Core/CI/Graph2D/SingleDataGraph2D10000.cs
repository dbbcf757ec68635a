using System.Collections.Generic;

namespace CI.Graph2D
{
    /// <summary>
    /// One axe of a graph: its settings and one function per load case.
    /// </summary>
    public class SingleDataGraph2D10000
    {
        public Dictionary<int, FunctionGraph2D> Function { get; } = new Dictionary<int, FunctionGraph2D>();

        public SettingsSingleGraph2D Graph2DAxeSettings { get; } = new SettingsSingleGraph2D();
    }
}
