namespace PrideZa.ConnectionCheckAUS.Utility
{
    /// <summary>
    /// A plate's yield and tensile strengths (Pa).
    /// </summary>
    public class PlateMaterialStrength
    {
        public PlateMaterialStrength(double fy, double fu)
        {
            Fy = fy;
            Fu = fu;
        }

        public double Fy { get; }

        public double Fu { get; }
    }
}
