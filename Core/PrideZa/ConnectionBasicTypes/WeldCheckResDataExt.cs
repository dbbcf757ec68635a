using System.Collections.Generic;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A weld's check result in one load case: its stresses, resistances and unity checks by its code's formulas, the values those formulas took, and its detailing checks.
    /// </summary>
    public class WeldCheckResDataExt : IWeldCheckResData, IWeldFormulasContext
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool CheckStatus { get; set; }

        public bool LimitCheckStatus { get; set; }

        public int LoadCaseId { get; set; }

        public string LoadCase { get; set; }

        public double MaxUnityCheck { get; set; }

        public string Form { get; set; }

        public double Length { get; set; }

        public double LengthElem { get; set; }

        public double Thickness { get; set; }

        public string MaterialName { get; set; }

        public double Fn { get; set; }

        public double Rnd { get; set; }

        public double UnityCheckWeld { get; set; }

        public double UnityCheckStress { get; set; }

        public double UnityCheckBaseMetal { get; set; }

        public double PlasticStrain { get; set; }

        public WeldTypeCode WeldType2 { get; set; }

        public bool IsDetailingStatusOK { get; set; }

        public bool IsDetailingStatusForReportOK { get; set; }

        public double Fuw { get; set; }

        public double PhiW { get; set; }

        public double OmegaW { get; set; }

        public double WeldResistance { get; set; }

        public double BaseMetalResistance { get; set; }

        public double SigmaPerpendicularResistance { get; set; }

        public double EquivalentStressResistance { get; set; }

        public double MaxEquivalentStress { get; set; }

        public double PlasticCapacity { get; set; }

        public double WeldElemArea { get; set; }

        public double Xu { get; set; }

        public double ThetaWeld { get; set; }

        public bool UseDirectionalStrengthIncrease { get; set; }

        public double Theta1Weld { get; set; }

        public double Theta2Weld { get; set; }

        public double Mw { get; set; }

        public double FusionAreaElem { get; set; }

        public double FuBaseMetal { get; set; }

        public double FnWeld { get; set; }

        public double LengthElemReduced { get; set; }

        public double LengthReduced { get; set; }

        public double BetaW { get; set; }

        public double GammaM0 { get; set; }

        public double GammaM2 { get; set; }

        public double BetaF_SNIP { get; set; }

        public double BetaZ_SNIP { get; set; }

        public double Rwf_SNIP { get; set; }

        public double Rwz_SNIP { get; set; }

        public double GammaC { get; set; }

        public double GammaWm_SNIP { get; set; }

        public double Fexx { get; set; }

        public double Fnbm { get; set; }

        public double Awe { get; set; }

        public double Abm { get; set; }

        public bool BaseMetalCapacity { get; set; }

        public DetailingChecksWeld ChecksNonconformities { get; set; }

        public DetailingChecksWeld DetailingChecksWeld { get; set; }

        public double BetaF_CHN { get; set; }

        public double SigmaPerpendicular { get; set; }

        public double SigmaPerpendicularMax { get; set; }

        public double Taux { get; set; }

        public double Tauy { get; set; }

        public bool IsButtWeld { get; set; }

        public bool IsButtWeldThatMayFail { get; set; }

        public double GammaMw_IS { get; set; }

        public double WeldTheta_HK { get; set; }

        public double WeldCoeffK_HK { get; set; }

        public bool IsWeldDesignStrengthTableValue { get; set; }

        public bool IsEcenWeldMaterialAndElectrode { get; set; }

        public double Ue { get; set; }

        public double Us { get; set; }

        public WeldPositionSNIP WeldPositionSNIP { get; set; }

        public WeldingTypeSNIP WeldingTypeSNIP { get; set; }

        public WeldCheckMethodHK WeldCheckMethodHK { get; set; }

        public double WeldLongitudinalForce { get; set; }

        public double WeldLongitudinalResistance { get; set; }

        public double WeldTransversalForce { get; set; }

        public double WeldTransversalResistance { get; set; }
    }
}
