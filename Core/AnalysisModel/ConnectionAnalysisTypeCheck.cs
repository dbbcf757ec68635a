namespace AnalysisModel
{
    /// <summary>
    /// The kind of analysis a connection's analysis model is made for.
    /// </summary>
    public enum ConnectionAnalysisTypeCheck
    {
        eStress,
        eStiffness,
        eMaxCapacity,
        eTotalCapacity,
        eFatigue,
        eFireResistance,
        eHorizontalTying,
        eTotalCapacityLoadLevels
    }
}
