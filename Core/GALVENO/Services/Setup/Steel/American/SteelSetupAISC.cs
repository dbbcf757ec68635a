namespace GALVENO.Services.Setup.Steel.American
{
    /// <summary>
    /// The AISC 360 steel setup, with the code's factors (those the AISC code setup item offers by
    /// default): phi 0.75 and omega 2.00 for bolts and welds, 0.90 and 1.67 for yielding, 1.00 and
    /// 1.50 for slip; the anchors' reduction factors 0.70 in tension, 0.65 in shear.
    /// </summary>
    public class SteelSetupAISC : ISteelSetupAISC
    {
        public double BoltTensileShear_Phi { get; set; } = 0.75;
        public double BoltTensileShear_Omega { get; set; } = 2.0;
        public double BoltTensileShearCombined_Phi { get; set; } = 0.75;
        public double BoltTensileShearCombined_Omega { get; set; } = 2.0;
        public double BoltBearing_Phi { get; set; } = 0.75;
        public double BoltBearing_Omega { get; set; } = 2.0;
        public double FilletWelds_Phi { get; set; } = 0.75;
        public double FilletWelds_Omega { get; set; } = 2.0;
        public double MaterialFy_Phi { get; set; } = 0.9;
        public double MaterialFy_Omega { get; set; } = 1.67;
        public double BoltSlipRes_Phi { get; set; } = 1.0;
        public double BoltSlipRes_Omega { get; set; } = 1.5;
        public double ReductionFactorTension { get; set; } = 0.7;
        public double ReductionFactorShear { get; set; } = 0.65;
    }
}
