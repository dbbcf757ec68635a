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
            /// The category of the combination's load situation: the snow-accidental situations are
            /// accidental, the fire ones fire, the handling ones (ACCI_1/2) construction; the rest basic.
            /// </summary>
            public CombinationCategory Category => combination.LoadSituation switch
            {
                LoadSituationType.ACEXSF or LoadSituationType.ACEXSD => CombinationCategory.AccidentalEqStrength,
                LoadSituationType.FireUDP or LoadSituationType.FireWUPL => CombinationCategory.FireResistanceEqStrength,
                LoadSituationType.ACCI_1 or LoadSituationType.ACCI_2 => CombinationCategory.ConstructionDesignSituation,
                _ => CombinationCategory.BasicEqStrength,
            };
        }
    }
}
