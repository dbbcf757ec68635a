using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController
{
    public static class DangerousCombinationExtensions
    {
        /// <summary>
        /// The counterpart of a dangerous combination: the same combination of load cases in the
        /// same load situation, as the other combination type (SLS for ULS, ULS for SLS).
        /// </summary>
        public static IDangerousCombination GetContraCombiDescription(this DangerousCombination combination)
        {
            return new DangerousCombination
            {
                CombiDescr = combination.CombiDescr,
                Coeffs = combination.Coeffs,
                Id = combination.Id,
                LoadSituation = combination.LoadSituation,
                IndexOfCombinationCritical = combination.IndexOfCombinationCritical,
                CombinationType = combination.CombinationType == CombinationType.ULS ? CombinationType.SLS : CombinationType.ULS
            };
        }
    }
}
