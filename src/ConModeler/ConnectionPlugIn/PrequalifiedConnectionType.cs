namespace ConModeler.ConnectionPlugIn;

public enum PrequalifiedConnectionType
{
    /// <summary>
    /// No perqualified types are in the connection
    /// </summary>
    Invalid,

    /// <summary>
    /// Prequalified connection - Reduced beam section
    /// </summary>
    ReducedBeamSection,

    /// <summary>
    /// Prequalified connection - Bolted unstiffened extended end-plate with 4 bolts per row extending beyond beam flanges
    /// </summary>
    BoltedUnstiffenedExtendedEndPlate_4E,

    /// <summary>
    /// Prequalified connection - Bolted stiffened extended end-plate with 4 bolts per row extending beyond beam flanges
    /// </summary>
    BoltedStiffenedExtendedEndPlate_4ES,

    /// <summary>
    /// Prequalified connection - Bolted stiffened extended end-plate with 8 bolts per row extending beyond beam flanges
    /// </summary>
    BoltedStiffenedExtendedEndPlate_8ES,

    /// <summary>
    /// Prequalified connection - Bolted flange plate
    /// </summary>
    BoltedFlangePlate,

    /// <summary>
    /// Prequalified connection - Welded unreinforced flange - welded web
    /// </summary>
    WeldedUnreinforcedFlangeWeldedWeb,

    /// <summary>
    /// Prequalified connection - Double tee
    /// </summary>
    DoubleTee
}
