namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The stresses of one element of a weld (Pa): normal to the throat, and the shears across and
    /// along the weld, with the element's length.
    /// </summary>
    public class WeldStressValuesElement
    {
        public double SigmaPerpendicular { get; set; }

        public double TauPerpendicular { get; set; }

        public double TauParallel { get; set; }

        public double Length { get; set; }
    }
}
