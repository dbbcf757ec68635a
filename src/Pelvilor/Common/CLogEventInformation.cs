/*
 * Two plain property bags describe optional details of a logged event: an action and a label
 * string, nullable design settings, a trimmer template, a universal module subtype and a nested
 * group of combination flags. Every value-type member is nullable, so each detail can stay unset.
 * Neither class has any behaviour or validation.
 */
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;

namespace Pelvilor.Common
{
    public class CLogEventInformationCombination
    {
        public bool? UserCombinations { get; set; }

        public string CombiArticle { get; set; }

        public bool? CombiCoefficients { get; set; }

        public bool? CombiSingleStoreySK { get; set; }

        public bool? CombiUserTemplate { get; set; }
    }

    public class CLogEventInformation
    {
        public string EventAction { get; set; }

        public string EventLabel { get; set; }


        public FireResistanceType? FireResistanceType { get; set; }

        public FireResistanceMethod? FireResistanceMethod { get; set; }

        public StabilityRestriction? StabilityRestriction { get; set; }

        public bool? ExtendedInput { get; set; }

        public bool? PointLoad { get; set; }

        public SnowTypeLoading? SnowModule { get; set; }

        public string TrimmerTemplate { get; set; }

        public string UniversalModuleSubType { get; set; }

        /// <summary>
        /// Holds the combination flags as a separate object, so this can be null while the other
        /// details are set.
        /// </summary>
        public CLogEventInformationCombination CLogEventInformationCombination { get; set; }

        public bool? SS_DoubleBending { get; set; }
    }
}
