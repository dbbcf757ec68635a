using System.Collections.Generic;
using System.Windows;

namespace SyneLin.ConnectionCalculator.FireDesign
{
    /// <summary>
    /// A material's stress-strain diagram (strain, stress) at a temperature (kelvin).
    /// </summary>
    public class TemperatureCurve2D : List<Point>, ITemperatureCurve2D
    {
        public double Temperature { get; set; }
    }
}
