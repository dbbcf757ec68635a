namespace SyneLin.Connections.Model
{
    /// <summary>
    /// Where a weld lies on the joined edge; Async marks a weld laid as a butt weld.
    /// </summary>
    public enum WeldLinePlacemet
    {
        Centre,
        Edge,
        TWO_WELDS,
        Async,
        Middle = Centre,
        LinearPlacement,
        FreeVector,
        Biseling,
        toBase,
        toSlabFace,
        toOpositSlabFace
    }
}
