namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Zones of the rack roof's phi drawing whose name a drawing writes.
    /// </summary>
    public enum ZonesPhiTypes
    {
        S,
        Ef,
        NasavekLower,
        NasavekUpper,
        NasavekUpper2,
        Vb,
        Vc
    }
}
