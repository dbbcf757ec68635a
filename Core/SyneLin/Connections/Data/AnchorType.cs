namespace SyneLin.Connections.Data
{
    /// <summary>
    /// The kind of an anchor's embedded end.
    /// </summary>
    public enum AnchorType
    {
        Bolt,
        WasherPlateRectangular,
        WasherPlateCircular,
        HeadedStud,
        BentReinforcement,
        Anchor1,
        Anchor2,
        Hook,
        CastInWasher = WasherPlateRectangular,
        WeldedWasher = WasherPlateCircular,
        HeadedHookedStud = Hook
    }
}
