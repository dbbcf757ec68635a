namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A weld of the joint model, as the analysis model takes it. Its members come with the parts
    /// that build the analysis model (003).
    /// </summary>
    public interface IWeld
    {
        CI.StructModel.Libraries.Material.IMaterial Material { get; }

        SyneLin.Connections.Data.WeldTypeCode WeldType { get; }

        /// <summary>The weld as the checks take it.</summary>
        IOpenWeld ToOpenWeld();
    }
}
