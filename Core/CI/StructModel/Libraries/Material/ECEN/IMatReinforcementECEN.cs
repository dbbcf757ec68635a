namespace CI.StructModel.Libraries.Material.ECEN
{
    /// <summary>
    /// Reinforcing steel to EN 1992-1-1: its stress-strain diagram and ductility (k = ft / fy).
    /// </summary>
    public interface IMatReinforcementECEN : IMaterial
    {
        ReinfDiagramType Diagram { get; }

        double DuctilityFactorK { get; }
    }
}
