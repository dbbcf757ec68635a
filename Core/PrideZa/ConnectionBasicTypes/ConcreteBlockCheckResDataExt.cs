using System.Collections.Generic;
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes.Data;
using CI.Connections.Data.AutoDesign;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// A concrete block's check result in one load case: the contact stress under its base plate and the bearing strength by its code's formulas.
    /// </summary>
    public class ConcreteBlockCheckResDataExt : IBaseCheckResData, IConcreteBlockCheckResData, IConcreteBlockFormulasContext
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool CheckStatus { get; set; }

        public bool LimitCheckStatus { get; set; }

        public int LoadCaseId { get; set; }

        public string LoadCase { get; set; }

        public double MaxUnityCheck { get; set; }

        public string Form { get; set; }

        public double AverageStress { get; set; }

        public double Nsd { get; set; }

        public double Aeff { get; set; }

        public double Aeff2 { get; set; }

        public double AeffNet { get; set; }

        public double UnityCheckStress { get; set; }

        public double Fck { get; set; }

        public double FckFactored { get; set; }

        public double Fc { get; set; }

        public double PhiC { get; set; }

        public double Psi_SNIP { get; set; }

        public double PhiB_SNIP { get; set; }

        public double GammaB_SNIP { get; set; }

        public bool ReinforcedConcretePad { get; set; }

        public string ConcreteGrade { get; set; }

        public bool AreAnchorsInWinklerInteraction { get; set; }

        public double PhiCrt { get; set; }

        public double OmegaCrt { get; set; }

        public double FckExt1 { get; set; }

        public double FckExt2 { get; set; }

        public double FckExt { get; set; }

        public double CrtBearingStrength { get; set; }

        public double BetaC_CHN { get; set; }

        public double BetaL_CHN { get; set; }

        public double OmegaFactor { get; set; }

        public CrtCompCheckIS CrtCompCheckIS { get; set; }

        public double GammaM0_IS { get; set; }

        public double BasePlateThickness { get; set; }

        public double BasePlateFy { get; set; }

        public double EffAreaOffset { get; set; }

        public double Fjd { get; set; }

        public double Kj { get; set; }

        public double GammaC { get; set; }

        public double Betaj { get; set; }

        public double AlphaCC { get; set; }

        public double AddBearingWidth { get; set; }
    }
}
