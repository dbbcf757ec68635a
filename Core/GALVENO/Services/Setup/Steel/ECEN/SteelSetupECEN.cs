namespace GALVENO.Services.Setup.Steel.ECEN
{
    /// <summary>
    /// The EN steel setup, with the partial factors EN 1993-1-8 and EN 1993-1-2 recommend:
    /// gamma_M2 1.25, gamma_Mu 1.1 (horizontal tying), gamma_M,fi 1.0.
    /// </summary>
    public class SteelSetupECEN : ISteelSetupECEN
    {
        public double GammaM2 { get; set; } = 1.25;

        public double GammaMu { get; set; } = 1.1;

        public double GammaMfi { get; set; } = 1.0;
    }
}
