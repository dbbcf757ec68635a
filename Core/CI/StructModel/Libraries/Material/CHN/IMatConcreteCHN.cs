namespace CI.StructModel.Libraries.Material.CHN
{
    /// <summary>
    /// Concrete to GB 50010: its cube strength fcu,k (Pa).
    /// </summary>
    public interface IMatConcreteCHN : IMatConcrete
    {
        double FckCube { get; }
    }
}
