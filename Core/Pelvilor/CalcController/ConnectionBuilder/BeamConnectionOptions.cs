namespace Pelvilor.CalcController.ConnectionBuilder
{
    /// <summary>
    /// The plates of two floor beams meeting on the girder from both sides: the plate thickness of
    /// side A and of side B, their gaps to the girder, the girder's plate thickness (m), the notch and
    /// the double cleat.
    /// </summary>
    internal class BeamConnectionOptions
    {
        public double Tw { get; set; }

        public double TwEx { get; set; }

        public double DistEx { get; set; }

        public double DistEx1 { get; set; }

        public double? TwCol { get; set; }

        public bool Notch { get; set; }

        public bool DoubleCleat { get; set; }
    }
}
