namespace SyneLin.Connections.Data
{
    /// <summary>
    /// How a load case's forces are given: as the members' internal forces or as loads of the members'
    /// components.
    /// </summary>
    public enum CalcCaseLoadType
    {
        InternalForces,
        Componentloads
    }
}
