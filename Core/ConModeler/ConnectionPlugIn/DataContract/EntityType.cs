namespace ConModeler.ConnectionPlugIn.DataContract
{
    /// <summary>
    /// The kind of a connection model entity the editor describes (CMEntityInfo).
    /// </summary>
    public enum EntityType
    {
        Plate,
        Weld,
        Beam,
        ConnectedBeam,
        PlannedBolts,
        ConcreteBlock,
        Support,
        LoadInPoint,
        LateralTorsionalRestraintArea,
        FatigueSectionPoints,
        FatigueSectionLine,
    }
}
