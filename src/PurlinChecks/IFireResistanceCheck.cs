using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;

namespace PurlinChecks
{
    /// <summary>
    /// Contract for a fire resistance check on a profile; implementations write the outcome into
    /// the caller's FireResistance.
    /// </summary>
    internal interface IFireResistanceCheck
    {
        void Evaluate(ProfileChars profileChars, FireResistanceData fireResistanceData, ref FireResistance fireResistance, bool includeSpacing, bool basedOnExposedWidth);
        /// <summary>
        /// Takes the governing downward and upward utilisation ratios, as ProfileFireCalculation
        /// passes them, rather than reading FireResistanceData.
        /// </summary>
        void EvaluateWithSize(ProfileChars profileChars, double downwardRatio, double upwardRatio, ref FireResistance fireResistance, bool includeSpacing, bool basedOnExposedWidth);
    }
}
