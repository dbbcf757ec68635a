namespace SyneLin.Connections.Model
{
    /// <summary>
    /// The setting of a dissipative zone of a seismic design: whether its material's strain hardening
    /// applies, the hardening factor and the code's connection coefficient.
    /// </summary>
    public class DissipativeZoneSetting
    {
        public bool ApplyStrainHardening { get; set; }

        public double StrainHardeningFactor { get; set; } = 1.0;

        public double ConnectionCoeff { get; set; } = 1.0;
    }
}
