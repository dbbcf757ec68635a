namespace Pelvilor.CalcController.MezzanineFloors
{
    /// <summary>The finite-element mesh limits of a joint's calculation (m).</summary>
    public class ConnectionSetup
    {
        public double MaxSize { get; set; }

        public double MinSize { get; set; }
    }
}
