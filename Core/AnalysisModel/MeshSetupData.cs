namespace AnalysisModel
{
  /// <summary>
  /// The settings of an analysis model (m, Pa): the bars' division of the structural model's frame, and the
  /// mesh, element, material and solver settings of a connection's finite-element model.
  /// </summary>
  public class MeshSetupData : IMeshSetup
  {
    /// <summary>
    /// Number of parts that each bar is divided into for the results.
    /// </summary>
    public int BarDiv { get; set; } = 10;

    public double Divtoloned { get; set; }

    public double ServiceFactor_Mf { get; set; } = 1.0;

    /// <summary>The design code, as SyneLin.WsLibCssService.CodeType's number.</summary>
    public int DesignCode { get; set; }

    /// <summary>The kind of analysis (ConnectionAnalysisTypeCheck's number; 6 is horizontal tying).</summary>
    public int AnalysisCheck { get; set; }

    /// <summary>The partial safety factor on resistances (gamma_M2).</summary>
    public double SafeFactor { get; set; } = 1.25;

    public double SafeFactorFireGammaMfi { get; set; } = 1.0;

    public int FireDesignMode { get; set; }

    /// <summary>The plastic strain limit of steel (5 %).</summary>
    public double LimitStrain { get; set; } = 0.05;

    public double LimitPlasticStrainForHighStrengthSteel { get; set; } = 0.05;

    public bool StopAtLimitStrain { get; set; }

    public bool LimitDeformationCheck { get; set; }

    public bool ApplyGeneralDiagram { get; set; }

    /// <summary>The mesh's largest and smallest element sizes.</summary>
    public double MaxSize { get; set; } = 0.05;

    public double MinSize { get; set; } = 0.01;

    public double MinSizeOfChs { get; set; } = 0.01;

    /// <summary>The number of elements along a cross-section's widest edge, a plate's edge and a hollow section's side.</summary>
    public int NumEdgeElement { get; set; } = 8;

    public int NumEdgeElementPlate { get; set; } = 8;

    public int NumEdgeElementRhs { get; set; } = 8;

    public bool AddBoreHoles { get; set; }

    /// <summary>The element size at a bolt hole, as a multiple of its radius.</summary>
    public double SizeRefinement { get; set; } = 1.0;

    public double WeldRefFactor { get; set; } = 1.0;

    public double WeldEccFactor { get; set; }

    public double WeldKcoeffConstant { get; set; } = 1.0;

    public bool ApplyPlasticWeldElements { get; set; }

    public double FilletWeldSpreadingAreaThroatTh { get; set; } = 1.0;

    public double FilletWeldSpreadingAreaSurfacePlate { get; set; } = 1.0;

    public double FilletWeldSpreadingAreaEdgePlate { get; set; } = 1.0;

    public double ButtWeldSpreadingAreaSurfacePlate { get; set; } = 1.0;

    public double ButtWeldSpreadingAreaEdgePlate { get; set; } = 1.0;

    public bool ApplyBetapBoltShearResistance { get; set; }

    public double DecreasingFtrd { get; set; } = double.NaN;

    public double FactorPreloadBolt { get; set; } = 1.0;

    public double FrictionCoefficientPbolt { get; set; } = 0.3;

    public double PlateThicknessBoltCoeff { get; set; } = 1.0;

    public double AnchorLengthForStiffness { get; set; } = 8.0;

    public bool RigidBP { get; set; }

    /// <summary>The bolts' stiffnesses and limit forces (per unit of tensile area) where a code gives none.</summary>
    public double Kt { get; set; }

    public double Ktn { get; set; }

    public double Ks { get; set; }

    public double Ksn { get; set; }

    public double Flt { get; set; }

    public double Fls { get; set; }

    /// <summary>The factor of the boundary condition's length.</summary>
    public double Multiply { get; set; } = 4.0;

    /// <summary>The number of buckling modes sought.</summary>
    public int Nep { get; set; }

    public int NumberIterations { get; set; } = 25;

    public int NumberOfLoadSteps { get; set; } = 10;

    public int Mdiv { get; set; } = 3;
  }
}
