using Pelvilor.DataModel.MezzanineFloors;

namespace Pelvilor.CalcController.ConnectionBuilder
{
    /// <summary>
    /// The plate of a floor beam's joint to the girder: its kind, thickness, the girder's plate
    /// thickness (combined girders only), the gap to the girder, the weld size (m), the notch and
    /// the double cleat.
    /// </summary>
    internal class ConnectionParameters
    {
        public ConnectionType Type { get; set; }

        public double Tw { get; set; }

        public double? TwCol { get; set; }

        public double DistEx { get; set; }

        public double Weld { get; set; }

        public bool Notch { get; set; }

        public bool DoubleCleat { get; set; }
    }
}
