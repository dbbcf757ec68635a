namespace Pelvilor.DataModel
{
    /// <summary>
    /// Load type of a sandwich panel; the purlin reports write Type 1 for static gravity load and
    /// Type 2 for any other.
    /// </summary>
    public enum SandwichPanelType
    {
        Type1StaticGravityLoad
    }
}
