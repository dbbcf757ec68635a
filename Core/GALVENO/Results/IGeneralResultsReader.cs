using System.Collections.Generic;
using AnalysisModel;
using CI.Geometry3D;

namespace GALVENO.Results
{
  /// <summary>
  /// Reads a solver's results of an analysis model, with the settings they are read with.
  /// </summary>
  public interface IGeneralResultsReader
  {
    IResultsSettings ResultSettings { get; set; }

    /// <summary>The factor of the load the analysis reached (its last step's).</summary>
    double GetLoadFactor(IAnalysisModel analysisModel);

    /// <summary>The load factors of the analysis' steps, in order.</summary>
    IList<double> GetLoadFactors(IAnalysisModel analysisModel);

    /// <summary>
    /// The connectors' internal forces, by connector id and shear plane (from 0): N, Qy, Qz, Mx, My, Mz
    /// in the connector's system (x along its axis, y and z as its grid's y and -x).
    /// </summary>
    IDictionary<int, IDictionary<int, float[]>> GetBoltForces(IAnalysisModel analysisModel);

    /// <summary>The shells' equivalent stress and plastic strain, by shell element and node.</summary>
    IDictionary<int, IDictionary<int, float[]>> PlateStrains(IAnalysisModel analysisModel);

    /// <summary>The shells' contact stress, by shell element and node.</summary>
    IDictionary<int, IDictionary<int, float[]>> ContactStresses(IAnalysisModel analysisModel);

    /// <summary>The nodes' rotations (rx, ry, rz), by node.</summary>
    IDictionary<int, IDictionary<int, float[]>> NodesRotations(IAnalysisModel analysisModel);

    /// <summary>The supports' reactions (forces X, Y, Z, moments Rx, Ry, Rz), by node.</summary>
    IDictionary<int, IDictionary<int, float[]>> Reactions(IAnalysisModel analysisModel);

    /// <summary>The stresses on the welds' throats, by the weld's analysis id (AnalysisModelCreatorOperations.GetProperWeldPlateId: its id, its negative id for the rear side) and node: sigma_perp, tau_perp, tau_par (Pa) and the throat area the node stands for (m2).</summary>
    IDictionary<int, IDictionary<int, float[]>> WeldStresses(IAnalysisModel analysisModel);

    /// <summary>The normal stress of the contact beside the welds, by the weld's analysis id and node: sigma (Pa, compression negative).</summary>
    IDictionary<int, IDictionary<int, float[]>> WeldContactStresses(IAnalysisModel analysisModel);

    /// <summary>The displacements of the nodes (all where nodeIds is null), by node id: X, Y, Z as dx, dy, dz. Step 0 is the last step.</summary>
    IDictionary<int, IPoint3D> NodesDxyzConnection(IAnalysisModel analysisModel, ICollection<int> nodeIds, int step);

    /// <summary>Adds the forces of the welds' elements in global axes to weldValues, by weld id and node: Fx, Fy, Fz.</summary>
    void GetWeldValueGCS(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldValues);
  }
}
