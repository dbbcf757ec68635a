using System.Collections.Generic;
using System.Windows;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// A curve by its points (x, y), at a temperature (kelvin).
    /// </summary>
    public interface ITemperatureCurve2D : IReadOnlyList<Point>
    {
        double Temperature { get; }
    }
}
