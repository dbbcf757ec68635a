namespace GALVENO.Services.Setup.Steel.ECEN
{
    /// <summary>
    /// The EN steel code's partial factors a connection is checked with.
    /// </summary>
    public interface ISteelSetupECEN
    {
        double GammaM2 { get; }

        double GammaMu { get; }

        double GammaMfi { get; }
    }
}
