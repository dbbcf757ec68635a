namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of a member's local deformation in one load case against its limit.
    /// </summary>
    public class PlateCheckLocalDeformation : BaseCheckResData
    {
        public double Csize { get; set; }

        public double MaxDeformation { get; set; }

        public double LimitDeformation { get; set; }

        public double MaxDeformationRatio { get; set; }
    }
}
