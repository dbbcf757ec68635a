namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A member connected in the joint, by the kind of its cross-section.
    /// </summary>
    public interface IConnectedBeam
    {
        bool IsHollowSection();

        bool IsRod();
    }
}
