namespace Pelvilor.DataModel
{
    public enum FireResistanceType
    {
        /// <summary>
        /// None is 0, so an unset field means no fire check.
        /// </summary>
        None = 0,
        R15,
        R30,
        FromUpFlanch,
        HangingOnMessage,
        Unloaded,
        HeatingToDecayTemperature,
        HeatingToCollapse,
        TemperatureDep,
        TemperatureIndep,
        WithConstantNormalForce, WithConstantNormalStress,
        ProtectedSurface,
        UnprotectedSurface,
        Standard,
        IntermediateSupports,
        FFSupport
    }
}
