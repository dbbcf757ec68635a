using PrideZa.ConnectionBasicTypes.Check.Anchors;

#nullable enable
namespace PrideZa.ConnectionBasicTypes;

/// <summary>
/// Result of transferring shear from a base plate into the concrete.
/// </summary>
public interface IBasePlateShearCheckResData
{
    /// <summary>
    /// Shear force [kN]
    /// </summary>
    double V { get; set; }
    /// <summary>
    /// Shear strength of a base plate<
    /// </summary>
    double Vr { get; set; }
    /// <summary>
    /// Bearing strength
    /// </summary>
    double Pbr { get; set; }
    /// <summary>
    /// Combined shear and bending force 
    /// </summary>
    double Vcb { get; set; }
    /// <summary>
    /// Unity check
    /// </summary>
    double UnityCheck { get; set; }
    /// <summary>
    /// Friction coefficient
    /// </summary>
    double FrictionCoefficient { get; set; }
}
