/*
 * Numbers the combination formulas as plain integers: e610 to e611b are fixed at 0 to 4, Type_0
 * and Type_3 reuse 0 and 3, and the rest count on from 5.
 */
namespace Pelvilor.DataModel
{
    public enum CombinationFormula
    {
        /// <summary>
        /// Explicit values keep stored numbers stable when members are reordered.
        /// </summary>
        e610 = 0,
        e610a = 1,
        e610b = 2,
        e614b = 3,
        e611b = 4,
        Type_0 = e610,
        Type_3 = e614b,
        /// <summary>
        /// Without = 5, DefaultULS would follow Type_3 and take 4, the value of e611b; from here
        /// members number by position, ending at Basic = 24.
        /// </summary>
        DefaultULS = 5,
        DefaultSLS,
        DefaultAccidental,
        FormulaOneULS,
        FormulaTwoULS,
        QsurED,
        BendingOrCompression,
        DownForceDesignAnd,
        DownForceUpLift,
        BendingPlusTension,
        Accidental,
        Standard,
        LifeTime,
        P1P2,
        SLS,
        PD,
        Frequent,
        Rare,
        Special,
        Basic
    }
}
