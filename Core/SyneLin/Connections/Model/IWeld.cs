namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A weld of the joint model, as the analysis model takes it: its material.
    /// </summary>
    public interface IWeld
    {
        CI.StructModel.Libraries.Material.IMaterial Material { get; }
    }
}
