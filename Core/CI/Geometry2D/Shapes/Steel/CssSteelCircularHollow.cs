namespace CI.Geometry2D.Shapes.Steel
{
    /// <summary>
    /// The shape of a circular hollow section, by its outer radius.
    /// </summary>
    public class CssSteelCircularHollow
    {
        public double Radius { get; set; }
    }
}
