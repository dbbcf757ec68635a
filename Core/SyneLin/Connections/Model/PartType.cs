namespace SyneLin.Connections.Model
{
    /// <summary>
    /// The shape kind of a plate.
    /// </summary>
    public enum PartType
    {
        General,
        Circular
    }
}
