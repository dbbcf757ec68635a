namespace GALVENO.Services.Setup.Steel.American
{
    /// <summary>
    /// The AISC 360 steel setup of a connection's checks: the resistance factors (phi, LRFD) and
    /// the safety factors (omega, ASD) of bolts, welds and yielding, and the reduction factors of
    /// the anchors' tension and shear.
    /// </summary>
    public interface ISteelSetupAISC
    {
        double BoltTensileShear_Phi { get; set; }
        double BoltTensileShear_Omega { get; set; }
        double BoltTensileShearCombined_Phi { get; set; }
        double BoltTensileShearCombined_Omega { get; set; }
        double BoltBearing_Phi { get; set; }
        double BoltBearing_Omega { get; set; }
        double FilletWelds_Phi { get; set; }
        double FilletWelds_Omega { get; set; }
        double MaterialFy_Phi { get; set; }
        double MaterialFy_Omega { get; set; }
        double BoltSlipRes_Phi { get; set; }
        double BoltSlipRes_Omega { get; set; }
        double ReductionFactorTension { get; set; }
        double ReductionFactorShear { get; set; }
    }
}
