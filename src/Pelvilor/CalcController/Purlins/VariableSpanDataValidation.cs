namespace Pelvilor.CalcController.Purlins;

/// <summary>
/// Result of input validation; anything but Ok stops the calculation.
/// </summary>
public enum VariableSpanDataValidation
{
    Ok,

    /// <summary>
    ///     The bay lenght problem.
    /// </summary>
    BayLengthProblem,

    /// <summary>
    /// Second bay length rule, kept apart from the first so the message can differ.
    /// </summary>
    BayLengthProblem2,

    /// <summary>
    ///     The bay minimum lenght problem.
    /// </summary>
    BayMinLengthOuterProblem,

    /// <summary>
    /// Minimum length rule for inner bays, apart from outer bays.
    /// </summary>
    BayMinLengthInnerProblem,

    /// <summary>
    ///     The roof angle too big.
    /// </summary>
    RoofAngleTooBig,

    /// <summary>
    ///     The normal force too big.
    /// </summary>
    NormalForceTooBig,

    /// <summary>
    ///     Exceeded max count of profiles.
    /// </summary>
    ExceededMaxNumberOfProfiles,

    /// <summary>
    ///     invalid input for Snow accumulation (wrong input type)
    /// </summary>
    SnowAccumulationsInputNotValid,

    /// <summary>
    ///     invalid input for Snow accumulation lengths
    /// </summary>
    SnowAccumulationLengthsInputNotValid,

    /// <summary>
    /// Strut count is below the allowed range.
    /// </summary>
    FewStruts,
    /// <summary>
    /// Strut count is above the allowed range.
    /// </summary>
    ManyStruts
}
