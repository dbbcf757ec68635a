using System.Collections.Generic;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes.Data;
using CI.Connections.Data.AutoDesign;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A base plate's shear check in one load case: how its shear passes into the concrete (friction or a shear lug) and the resistance by its code's formulas.
    /// </summary>
    public class BasePlateShearCheckResDataExt : IBaseCheckResData, IBasePlateShearCheckResData, IBasePlateShearFormulasContext
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool CheckStatus { get; set; }

        public bool LimitCheckStatus { get; set; }

        public int LoadCaseId { get; set; }

        public string LoadCase { get; set; }

        public double MaxUnityCheck { get; set; }

        public string Form { get; set; }

        public double V { get; set; }

        public double Vr { get; set; }

        public double Pbr { get; set; }

        public double Vcb { get; set; }

        public double UnityCheck { get; set; }

        public double FrictionCoefficient { get; set; }

        public int NumOfTensionedAnchors { get; set; }

        public double Nsd { get; set; }

        public double PhiBr { get; set; }

        public double PhiC { get; set; }

        public double OmegaC { get; set; }

        public double PhiS { get; set; }

        public double Fc { get; set; }

        public double AvcConeBreakoutArea { get; set; }

        public double UnityCheckConeBreakoutResistance { get; set; }

        public double UnityCheckBearingCapacity { get; set; }

        public double ShearLugForce { get; set; }

        public double ShearLugForceComponent { get; set; }

        public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

        public double ShearLugProjectionArea { get; set; }

        public double CompForce { get; set; }

        public double alphaV { get; set; }

        public double psiAlphaV { get; set; }

        public double Kc { get; set; }

        public double ConnectorTensileArea { get; set; }

        public double ConnectorFy { get; set; }

        public double Ny { get; set; }

        public double Pa { get; set; }

        public double A { get; set; }

        public double Avx { get; set; }

        public double Avy { get; set; }

        public double b { get; set; }

        public double BearingResistance { get; set; }

        public double Fy { get; set; }

        public double GammaC { get; set; }

        public double GammaM0 { get; set; }

        public double k1Factor { get; set; }

        public double l { get; set; }

        public string ShearIronCss { get; set; }

        public double SigmaRdmax { get; set; }

        public double vFactor { get; set; }

        public double Vrdx { get; set; }

        public double Vrdy { get; set; }

        public double Vx { get; set; }

        public double Vy { get; set; }

        public ShearForceTransferMethods ShearForceTransferMethod { get; set; }
    }
}
