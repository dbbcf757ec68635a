using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// The design situation a critical combination belongs to, by which the eaves export groups
    /// its rows (basic, accidental, temporary, seismic, fire, construction and loading phase).
    /// </summary>
    public enum CombinationCategory
    {
        BasicEqStrength,
        AccidentalEqStrength,
        TemporaryhEqStrength,
        SeismicEqStrength,
        FireResistanceEqStrength,
        ConstructionDesignSituation,
        LoadingPhaseDesignSituation
    }

    public static class CombinationCategoryExtensions
    {
        extension(CombinationCritical combination)
        {
            /// <summary>
            /// The category of the combination's load situation: fire (IsFire), accidental (the
            /// accidental and accidental-snow situations, ACCI_1/2 among them), seismic; the rest basic.
            /// </summary>
            public CombinationCategory Category => combination.LoadSituation switch
            {
                var s when s.IsFire() => CombinationCategory.FireResistanceEqStrength,
                var s when s.IsAccidental() || s is LoadSituationType.ACEXSF or LoadSituationType.ACCI_1 or LoadSituationType.ACCI_2 => CombinationCategory.AccidentalEqStrength,
                LoadSituationType.Seism or LoadSituationType.Seism2 => CombinationCategory.SeismicEqStrength,
                _ => CombinationCategory.BasicEqStrength,
            };
        }
    }
}
