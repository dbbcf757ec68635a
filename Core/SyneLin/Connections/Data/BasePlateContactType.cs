namespace SyneLin.Connections.Data
{
    /// <summary>
    /// How a base plate bears on the concrete.
    /// </summary>
    public enum BasePlateContactType
    {
        Direct,
        Mortar,
        MortarFlatPacking,
        Grouted,
        Grout = Grouted,
        StandOff,
        Gap,
        BasePlateContact,
        ConcreteContact,
        With_Grout,
        With_Shim,
        ByParameter
    }
}
