namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A shear lug under a base plate: its length, its rotation in the base plate's plane and its cross-section.
    /// </summary>
    public interface IShearIron
    {
        double Length { get; }

        double Rotation { get; }

        /// <summary>The lug's cross-section.</summary>
        CI.StructModel.Libraries.CrossSection.ICrossSection CrossSection { get; }
    }
}
