using System.Collections.Generic;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes.Data;
using CI.Connections.Data.AutoDesign;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A preloaded bolt's check result in one load case: its forces, slip and tension resistances and unity checks by its code's formulas, the values those formulas took, and its detailing checks.
    /// </summary>
    public class PreloadedBoltCheckResDataExt : IPreloadedBoltCheckResData, IPreBoltFormulasContext
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool CheckStatus { get; set; }

        public bool LimitCheckStatus { get; set; }

        public int LoadCaseId { get; set; }

        public string LoadCase { get; set; }

        public double MaxUnityCheck { get; set; }

        public string Form { get; set; }

        public IDictionary<int, float[]> ForcesAllLoadCases { get; set; }

        public double BoltTensionResistance { get; set; }

        public double BoltPunchingResistance { get; set; }

        public double BoltShearResistance { get; set; }

        public double UnityCheckTension { get; set; }

        public double UnityCheckShear { get; set; }

        public double BoltTensionForce { get; set; }

        public string BoltAssemblyName { get; set; }

        public bool IsDetailingStatusOK { get; set; }

        public bool IsDetailingStatusForReportOK { get; set; }

        public IList<double> BoltShearForces { get; set; }

        public double BoltShearForce { get; set; }

        public int NumberOfShearPlanes { get; set; }

        public double InteractionTensionShear { get; set; }

        public double SlipResistanceCoeff { get; set; }

        public double SlipCoeff { get; set; }

        public double Nti { get; set; }

        public double CoeffKh { get; set; }

        public double PhiBoltTensionShear { get; set; }

        public double SlipFactorCs { get; set; }

        public double SlipCoeffKs { get; set; }

        public DetailingChecksBolt DetailingChecksBolt { get; set; }

        public double ConnectorTensileArea { get; set; }

        public double ConnectorGrossArea { get; set; }

        public double ConnectorFu { get; set; }

        public double ConnectorFy { get; set; }

        public double ConnectorBoreHole { get; set; }

        public double ConnectorDiameter { get; set; }

        public bool IsAnyHoleSlotted { get; set; }

        public double SlipGammaH_SNIP { get; set; }

        public double SlipGammaB_SNIP { get; set; }

        public double SlipGammaBtens_SNIP { get; set; }

        public double DesignPreloadStrength { get; set; }

        public double Qbh { get; set; }

        public double BoltPreloadedForce { get; set; }

        public double PreloadingForceProofStress { get; set; }

        public double BoltSlipRes_Phi { get; set; }

        public double Fnt { get; set; }

        public bool IsFntTableValue { get; set; }

        public double Tb { get; set; }

        public double ConstDu { get; set; }

        public double FillersFactorHf { get; set; }

        public double CoeffKsc { get; set; }

        public BoltShearType BoltShearType { get; set; }

        public double OmegaTensileShear { get; set; }

        public double OmegaSlipRes { get; set; }

        public double PreBoltHoleFactor { get; set; }

        public bool IsPreloadedForceTableValue { get; set; }

        public double GammaMf_IS { get; set; }

        public double GammaM0_IS { get; set; }

        public double Vnsf_IS { get; set; }

        public double Tnf_IS { get; set; }

        public double Gamma_M2_EN { get; set; }

        public double K2_EN { get; set; }

        public double PlateThicknessForPunching { get; set; }

        public double PlateFuForPunching { get; set; }

        public double BoltHeadOrNutDimension { get; set; }

        public double BoltPreloadingForce { get; set; }

        public double Ks_EN { get; set; }

        public double Gamma_M3_EN { get; set; }

        public int NumberOfFrictionSurfaces { get; set; }
    }
}
