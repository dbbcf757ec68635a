/*
 * Pairs the dangerous combinations for ultimate (Uls) and characteristic (Char) checks, each with
 * its own critical-combination index.
 */
using System;


namespace Pelvilor.CalcController
{
    /// <summary>
    /// Declares DangerousCombination as a known type so that the two interface-typed properties can
    /// be deserialized.
    /// </summary>
    [System.Runtime.Serialization.KnownType(typeof(DangerousCombination))]
    public class DangerousCombinationUlsSls : IDangerousCombinationUlsSls
    {
        #region Constructors

        public DangerousCombinationUlsSls()
        { }

        #endregion Constructors

        #region Properties

        public IDangerousCombination Char { get; set; }

        public bool IsLoadCase { get; set; }

        public IDangerousCombination Uls { get; set; }

        public int IndexOfCombinationCriticalUls { get; set; }

        public int IndexOfCombinationCriticalChar { get; set; }

        #endregion Properties
    }
}
