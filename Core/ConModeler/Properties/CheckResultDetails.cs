using System.Globalization;
using System.Resources;

namespace ConModeler.Properties
{
    /// <summary>
    /// The connection modeller's strings (ConModeler.Properties.CheckResultDetails), from CheckResultDetails.resx beside this file.
    /// A key holds its own name, and the few texts formatted with a value hold
    /// the plainest words for their key.
    /// </summary>
    internal static class CheckResultDetails
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("ConModeler.Properties.CheckResultDetails", typeof(CheckResultDetails).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string A => ResourceManager.GetString("A", Culture);

        internal static string AcN => ResourceManager.GetString("AcN", Culture);

        internal static string AcN0 => ResourceManager.GetString("AcN0", Culture);

        internal static string AcV => ResourceManager.GetString("AcV", Culture);

        internal static string AcV0 => ResourceManager.GetString("AcV0", Culture);

        internal static string Aeff => ResourceManager.GetString("Aeff", Culture);

        internal static string Ag => ResourceManager.GetString("Ag", Culture);

        internal static string AlphaM => ResourceManager.GetString("AlphaM", Culture);

        internal static string Alpha_interaction => ResourceManager.GetString("Alpha_interaction", Culture);

        internal static string As => ResourceManager.GetString("As", Culture);

        internal static string Avy => ResourceManager.GetString("Avy", Culture);

        internal static string Avz => ResourceManager.GetString("Avz", Culture);

        internal static string BaseShearCheck => ResourceManager.GetString("BaseShearCheck", Culture);

        internal static string BearCheck => ResourceManager.GetString("BearCheck", Culture);

        internal static string BearResistance => ResourceManager.GetString("BearResistance", Culture);

        internal static string BearResistanceFire => ResourceManager.GetString("BearResistanceFire", Culture);

        internal static string BearingArea => ResourceManager.GetString("BearingArea", Culture);

        internal static string ButtEN => ResourceManager.GetString("ButtEN", Culture);

        internal static string CrackedConcrete => ResourceManager.GetString("CrackedConcrete", Culture);

        internal static string CrtBlockCompressionCheck => ResourceManager.GetString("CrtBlockCompressionCheck", Culture);

        internal static string DG_hef => ResourceManager.GetString("DG_hef", Culture);

        internal static string EdgeFailRes => ResourceManager.GetString("EdgeFailRes", Culture);

        internal static string Factor => ResourceManager.GetString("Factor", Culture);

        internal static string FrictCoeff => ResourceManager.GetString("FrictCoeff", Culture);

        internal static string LeverArm => ResourceManager.GetString("LeverArm", Culture);

        internal static string Mrks => ResourceManager.GetString("Mrks", Culture);

        internal static string NRkc0 => ResourceManager.GetString("NRkc0", Culture);

        internal static string NRkc_cp => ResourceManager.GetString("NRkc_cp", Culture);

        internal static string NrdcWarn => ResourceManager.GetString("NrdcWarn", Culture);

        internal static string Nsd => ResourceManager.GetString("Nsd", Culture);

        internal static string NumSurf => ResourceManager.GetString("NumSurf", Culture);

        internal static string PlateTh => ResourceManager.GetString("PlateTh", Culture);

        internal static string PreloadForce => ResourceManager.GetString("PreloadForce", Culture);

        internal static string PryoutRes => ResourceManager.GetString("PryoutRes", Culture);

        internal static string PsiAlpha => ResourceManager.GetString("PsiAlpha", Culture);

        internal static string PsiEcN => ResourceManager.GetString("PsiEcN", Culture);

        internal static string PsiReN => ResourceManager.GetString("PsiReN", Culture);

        internal static string PsiReV => ResourceManager.GetString("PsiReV", Culture);

        internal static string PsiSN => ResourceManager.GetString("PsiSN", Culture);

        internal static string PsiecV => ResourceManager.GetString("PsiecV", Culture);

        internal static string PsihV => ResourceManager.GetString("PsihV", Culture);

        internal static string PsisV => ResourceManager.GetString("PsisV", Culture);

        internal static string PullOutHeader => ResourceManager.GetString("PullOutHeader", Culture);

        internal static string PunchCheck => ResourceManager.GetString("PunchCheck", Culture);

        internal static string PunchResistance => ResourceManager.GetString("PunchResistance", Culture);

        internal static string PunchResistanceFire => ResourceManager.GetString("PunchResistanceFire", Culture);

        internal static string Reducingfactor => ResourceManager.GetString("Reducingfactor", Culture);

        internal static string SafetyFactor => ResourceManager.GetString("SafetyFactor", Culture);

        internal static string SafetyFactorFire => ResourceManager.GetString("SafetyFactorFire", Culture);

        internal static string SafetyFactorHt => ResourceManager.GetString("SafetyFactorHt", Culture);

        internal static string ShearCheck => ResourceManager.GetString("ShearCheck", Culture);

        internal static string ShearLugCheck => ResourceManager.GetString("ShearLugCheck", Culture);

        internal static string ShearResistance => ResourceManager.GetString("ShearResistance", Culture);

        internal static string ShearResistanceFire => ResourceManager.GetString("ShearResistanceFire", Culture);

        internal static string SlipFact => ResourceManager.GetString("SlipFact", Culture);

        internal static string StiffWarning => ResourceManager.GetString("StiffWarning", Culture);

        internal static string TensionBreakout => ResourceManager.GetString("TensionBreakout", Culture);

        internal static string TensionCheck => ResourceManager.GetString("TensionCheck", Culture);

        internal static string TensionResistance => ResourceManager.GetString("TensionResistance", Culture);

        internal static string TensionResistanceFire => ResourceManager.GetString("TensionResistanceFire", Culture);

        internal static string Thickness => ResourceManager.GetString("Thickness", Culture);

        internal static string UnCrackedConcrete => ResourceManager.GetString("UnCrackedConcrete", Culture);

        internal static string UtilShear => ResourceManager.GetString("UtilShear", Culture);

        internal static string UtilStress => ResourceManager.GetString("UtilStress", Culture);

        internal static string UtilTension => ResourceManager.GetString("UtilTension", Culture);

        internal static string UtilTensionShear => ResourceManager.GetString("UtilTensionShear", Culture);

        internal static string VRkc0 => ResourceManager.GetString("VRkc0", Culture);

        internal static string WeldCheck => ResourceManager.GetString("WeldCheck", Culture);

        internal static string WeldEquivalentStressResistance => ResourceManager.GetString("WeldEquivalentStressResistance", Culture);

        internal static string WeldEquivalentStressResistanceFire => ResourceManager.GetString("WeldEquivalentStressResistanceFire", Culture);

        internal static string WeldSigmaPerpendicularResistance => ResourceManager.GetString("WeldSigmaPerpendicularResistance", Culture);

        internal static string WeldSigmaPerpendicularResistanceFire => ResourceManager.GetString("WeldSigmaPerpendicularResistanceFire", Culture);

        internal static string Where => ResourceManager.GetString("Where", Culture);

        internal static string bearingFactorAlphaB => ResourceManager.GetString("bearingFactorAlphaB", Culture);

        internal static string betaN => ResourceManager.GetString("betaN", Culture);

        internal static string betaV => ResourceManager.GetString("betaV", Culture);

        internal static string betaW => ResourceManager.GetString("betaW", Culture);

        internal static string bolt_diam => ResourceManager.GetString("bolt_diam", Culture);

        internal static string d0 => ResourceManager.GetString("d0", Culture);

        internal static string d_m => ResourceManager.GetString("d_m", Culture);

        internal static string e1bearingEN => ResourceManager.GetString("e1bearingEN", Culture);

        internal static string e2bearingEN => ResourceManager.GetString("e2bearingEN", Culture);

        internal static string f_u => ResourceManager.GetString("f_u", Culture);

        internal static string f_ub => ResourceManager.GetString("f_ub", Culture);

        internal static string fck => ResourceManager.GetString("fck", Culture);

        internal static string fuk => ResourceManager.GetString("fuk", Culture);

        internal static string fy => ResourceManager.GetString("fy", Culture);

        internal static string k_1 => ResourceManager.GetString("k_1", Culture);

        internal static string k_factor => ResourceManager.GetString("k_factor", Culture);

        internal static string k_j => ResourceManager.GetString("k_j", Culture);

        internal static string k_s => ResourceManager.GetString("k_s", Culture);

        internal static string k_t => ResourceManager.GetString("k_t", Culture);

        internal static string kbTheta => ResourceManager.GetString("kbTheta", Culture);

        internal static string kwTheta => ResourceManager.GetString("kwTheta", Culture);

        internal static string p1bearingEN => ResourceManager.GetString("p1bearingEN", Culture);

        internal static string p2bearingEN => ResourceManager.GetString("p2bearingEN", Culture);

        internal static string resx => ResourceManager.GetString("resx", Culture);
    }
}
