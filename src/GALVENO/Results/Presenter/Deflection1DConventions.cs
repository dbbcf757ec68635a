/*
 * Maps each one-dimensional deflection component to a ResultsProperty with its name, a symbol, a
 * number from 0 to 5 that follows the case order, a converter, a factor of 1 and a graph
 * direction. The three translations share one static DeflectConverter instance and the three
 * rotations share one static RotationConverter instance.
 */
using CI.Common.UnitConverters;
using GALVENO.Results;
using System;

namespace GALVENO.Results.Presenter
{
    public static class Deflection1DConventions
    {
        /// <summary>
        /// Created once for the class, so every translation property returned refers to this same
        /// converter object.
        /// </summary>
        private static DeflectConverter defConverter = new DeflectConverter();
        private static RotationConverter rotConverter = new RotationConverter();
        public static IResultsProperty GetResultsProperty(Deflection1D component)
        {
            switch (component)
            {
                case Deflection1D.DX:
                    return new ResultsProperty("Dx", "ẟx", 0, defConverter, 1, GraphDirection.VerticalUp);
                case Deflection1D.DY:
                    return new ResultsProperty("Dy", "ẟy", 1, defConverter, 1, GraphDirection.Horizontal);
                case Deflection1D.DZ:
                    return new ResultsProperty("Dz", "ẟz", 2, defConverter, 1, GraphDirection.VerticalUp);
                case Deflection1D.RX:
                    return new ResultsProperty("Rx", "ϕx", 3, rotConverter, 1, GraphDirection.VerticalUp);
                case Deflection1D.RY:
                    return new ResultsProperty("Ry", "ϕy", 4, rotConverter, 1, GraphDirection.Horizontal);
                case Deflection1D.RZ:
                    return new ResultsProperty("Rz", "ϕz", 5, rotConverter, 1, GraphDirection.VerticalUp);
                // Any value outside the six listed components throws NotImplementedException
                // instead of returning null.
                default: throw new NotImplementedException();
            }
        }
    }
}
