namespace CI.StructModel.Libraries.Material.American
{
    /// <summary>
    /// Reinforcing steel to ACI 318.
    /// </summary>
    public interface IMatReinforcementACI : IMaterial
    {
    }
}
