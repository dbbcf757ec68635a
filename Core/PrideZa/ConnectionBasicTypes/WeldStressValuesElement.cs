namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The stresses of one element of a weld (Pa) on its throat: sigma_perp normal to the throat,
    /// Taux the shear along the weld (tau_par) and Tauy the shear across it (tau_perp), with the
    /// element's throat area (m2).
    /// </summary>
    public class WeldStressValuesElement
    {
        public double SigmaPerpendicular { get; set; }

        public double Taux { get; set; }

        public double Tauy { get; set; }

        public double ElementArea { get; set; }
    }
}
