namespace CI.Connections.Data.Detailing
{
    /// <summary>
    /// The detailing rule a reported detailing check breaks.
    /// </summary>
    public enum DetailingCheckType
    {
        Connector2ConnectorTooSmall,
        Connector2EdgeTooSmall,
        MinimumPlateThicknessForBolts,
        MaximumPlateThicknessForBoltsConsideringDuctility,
        BoltGripLengthTooBig,
        PreloadedBoltsAndBearingBoltsUsedTogether,
        BearingBoltsAndWeldsUsedTogether,
        MaximumDiameterForHeadedStudAnchor,
        MinimumLengthToDiameterRatioForHeadedStudAnchor,
        MinimumStraightExtensionLengthForReinforcementAnchor,
        PinMinimumClearEdgeDistance,
        PinMinimumClearEndDistance,
        WeldTooSmall,
        WeldTooSmallRecommended,
        WeldTooSmallConsideringDuctility,
        WeldTooBig,
        WeldIsTooBigForLapJoint,
        WeldIsTooBigDeepPenetrationNecessary,
        WeldTooShort,
        WeldMaximumUltimateStrength,
        MinimumPlateThicknessForWelds,
        ButtWeldMayFailForEdgePlateHigherSteelGrade,
        ECCS6_13_1_Max_length_of_non_tapered_and_non_stiffened_angle_section
    }
}
