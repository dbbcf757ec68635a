namespace CI.StructModel.Libraries.Material
{
    /// <summary>
    /// A welding consumable, by its name and ultimate strength.
    /// </summary>
    public interface IWeldingMaterial : IMaterial
    {
        string Name { get; }

        double Fu { get; }
    }
}
