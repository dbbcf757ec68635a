namespace PrideZa.ConnectionCheck.Detailing
{
    /// <summary>
    /// A code's detailing limits for bolts, anchors, welds and pins.
    /// </summary>
    public interface IDetailingConstraints : IBoltDetailingConstraints, IAnchorDetailingConstraints, IWeldDetailingConstraints, IPinDetailingConstraints
    {
    }
}
