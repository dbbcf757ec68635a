namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A shear lug under a base plate: its length and its rotation in the base plate's plane.
    /// </summary>
    public interface IShearIron
    {
        double Length { get; }

        double Rotation { get; }
    }
}
