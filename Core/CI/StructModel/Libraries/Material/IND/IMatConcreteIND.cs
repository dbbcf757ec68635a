namespace CI.StructModel.Libraries.Material.IND
{
    /// <summary>
    /// Concrete to IS 456: its characteristic cube strength fck (Pa).
    /// </summary>
    public interface IMatConcreteIND : IMatConcrete
    {
        double Fck { get; }
    }
}
