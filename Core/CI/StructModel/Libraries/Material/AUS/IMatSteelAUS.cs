namespace CI.StructModel.Libraries.Material.AUS
{
    /// <summary>
    /// Steel to AS 4100, with its overstrength factor phi_omega for capacity design.
    /// </summary>
    public interface IMatSteelAUS : IMatSteel
    {
        double PhiOMFy { get; }
    }
}
