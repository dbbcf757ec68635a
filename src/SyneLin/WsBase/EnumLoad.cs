namespace SyneLin.WsBase
{
  /// <summary>
  /// Load Group of Bridge Type
  /// </summary>
  public enum LoadGroupBridgeType
  {
    /// <summary>
    /// Members have no explicit values, so each number follows its position; inserting a member
    /// shifts every later one. Standard is 0 and is the default.
    /// </summary>
    Standard,
    //--Road
    Road_gr1a_TS,
    Road_gr1a_UDL,
    Road_gr1a_ChodciACyklisti,
    Road_gr1b_jednotliva_naprava,
    Road_gr2,
    Road_gr3,
    Road_gr4,
    Road_gr5,
    Road_Fwk_Perzistentdesignsituation,
    Road_Fwk_Execution,
    Road_Fw,
    Road_Tk,
    Road_Qsnk,
    Road_Qc,
    //--Pedestrian
    Foot_gr1,
    Foot_Qfvk,
    Foot_gr2,
    Foot_Fwk,
    Foot_Tk,
    Foot_Qsnk,
    Foot_Qc,
    //--Railway
    Railway_gr11,
    Railway_gr12,
    Railway_gr13,
    Railway_gr14,
    Railway_gr15,
    Railway_gr16,
    Railway_gr17,
    Railway_gr21,
    Railway_gr22,
    Railway_gr23,
    Railway_gr24,
    Railway_gr26,
    Railway_gr27,
    Railway_gr31,
    Railway_Aerodynamic_effects,
    Railway_General_maintenance_loading,
    Railway_FWk_Characteristic,
    Railway_Fw,
    Railway_Tk,
    Railway_Qsnk,
    Railway_Qc,
    /// <summary>
    /// User_Group comes after every built-in group, so adding a group anywhere above changes its
    /// number.
    /// </summary>
    User_Group
  }

  /// <summary>
  /// type combination
  /// </summary>
  public enum TypeCombination
  {
    /// <summary>
    /// ULS is 0, so an unassigned TypeCombination reads as ULS.
    /// </summary>
    ULS,
    SLSchar,
    SLSquasi,
    SLSfreq,
    ULSAccidental,
    ULSFatigue,
    Init,
  }

  /// <summary>
  /// Load Group Type
  /// </summary>
  public enum LoadGroupType
  {
    /// <summary>
    /// permanent
    /// </summary>
    Permanent,

    /// <summary>
    /// variable
    /// </summary>
    Variable,

    /// <summary>
    /// accidental
    /// </summary>
    Accidental,

    /// <summary>
    /// seismic
    /// </summary>
    Seismic,

    /// <summary>
    /// fatigue
    /// </summary>
    Fatigue
  }

  /// <summary>
  /// relate between active load groups
  /// </summary>
  public enum RelationLG
  {
    /// <summary>
    /// Standard is 0, so an unassigned relation reads as Standard rather than Exclusive or
    /// Together.
    /// </summary>
    Standard,
    Exclusive,
    Together,
  }

  /// <summary>
  /// graph type of user defined forces
  /// </summary>
  public enum UserDefinedForcesGraphType
  {
    /// <summary>
    /// NotSet is 0, so a field never assigned reads as NotSet instead of a real graph shape.
    /// </summary>
    NotSet,
    Constant,
    Linear,
    Parabolic
  }

  // <summary>
  // which type of UserDefinedForcesItem is defined
  // </summary>
  public enum UserDefinedForcesItemType
  {
    ByCut,
    ByGraph
  }

  public enum UserDefinedForcesItemAction
  {
    Add,
    Replace
  }

  /// <summary>
  /// position related to
  /// </summary>
  public enum PositionRelatedTo
  {
    Selection,
    Beam
  }

  /// <summary>
  /// Type of Internal Support Camber
  /// </summary>
  public enum InternalSupportCamberType
  {
    Fraction,
    Value,
  }

  /// <summary>
  /// type of construction stages
  /// </summary>
  public enum TypeConstructionStages
  {
    /// <summary>
    /// NotDefined is 0 and is the default, ahead of all real stages.
    /// </summary>
    NotDefined,

    /// <summary>
    /// Casting
    /// </summary>
    Casting,

    /// <summary>
    /// Transfer of prestressing
    /// </summary>
    TransferOfPrestressing,

    /// <summary>
    /// Post-tensioning
    /// </summary>
    PostTensioning,

    /// <summary>
    /// Storage yard
    /// </summary>
    StorageYard,

    /// <summary>
    /// Transport
    /// </summary>
    Transport,

    /// <summary>
    /// Temporary supports
    /// </summary>
    TemporarySupports,

    /// <summary>
    /// Casting of composite slab
    /// </summary>
    CastingOfCompositeSlab,

    /// <summary>
    /// Final supports and Post-tensioning
    /// </summary>
    FinalSupportsAndPostTensioning,

    /// <summary>
    /// Final supports
    /// </summary>
    FinalSupports,

    /// <summary>
    /// Superimposed dead load
    /// </summary>
    SuperimposedDeadLoad,

    /// <summary>
    /// End of design working life
    /// </summary>
    EndOfDesignWorkingLife,

    /// <summary>
    /// General construction
    /// </summary>
    GeneralConstruction,

    /// <summary>
    /// General service
    /// </summary>
    GeneralService
  }

  /// <summary>
  /// kind of construction stage
  /// </summary>
  public enum ConstructionStageType
  {
    Global,
    Local,
    GlobalPointInLocalAxis
  }

  /// <summary>
  /// type of linear, envelope for results
  /// </summary>
  public enum TypeLinEnv
  {
    Linear,
    Envelope,
    Code,
    Code610ab
  }

  /// <summary>
  /// kind of user defined forces
  /// </summary>
  public enum UserDefForces
  {
    /// <summary>
    /// All is 0 and is the default; the six single components follow in declaration order.
    /// </summary>
    All,
    N,
    Vy,
    Vz,
    Mx,
    My,
    Mz
  }

  public enum DimType
  {
    /// <summary>
    /// None is 0, so an unassigned dimension type draws no marker.
    /// </summary>
    None,
    ArrowFine,
    ArrowTriangle,
    StrokeLine
  }
}
