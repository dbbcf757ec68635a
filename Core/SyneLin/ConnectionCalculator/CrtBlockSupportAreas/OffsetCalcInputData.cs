namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
    /// <summary>
    /// What a base plate's effective bearing offset depends on: its thickness, its yield strength and
    /// the concrete's strength (Pa).
    /// </summary>
    public class OffsetCalcInputData
    {
        public double BasePlateThickness { get; set; }

        public double BasePlateFy { get; set; }

        public double CrtBlockFck { get; set; }
    }
}
