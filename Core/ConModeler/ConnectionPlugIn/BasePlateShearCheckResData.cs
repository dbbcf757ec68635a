
namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of a base plate's shear transfer (friction, a shear lug) in one load case.
    /// </summary>
    public class BasePlateShearCheckResData : BaseCheckResData
    {
        public double V { get; set; }

        public double Vr { get; set; }

        public double UnityCheck { get; set; }

        public bool ShearIronApplied { get; set; }

        public double Avx { get; set; }

        public double Avy { get; set; }

        public double FrictionCoefficient { get; set; }

        public double Fy { get; set; }

        public double GammM0 { get; set; }

        public double Nsd { get; set; }

        public double OmegaC { get; set; }

        public double PhiC { get; set; }

        public ShearForceTransferConfig ShearForceTransfer { get; set; }

        public double Vrdx { get; set; }

        public double Vrdy { get; set; }

        public double Pbr { get; set; }

        public double Vcb { get; set; }
    }
}
