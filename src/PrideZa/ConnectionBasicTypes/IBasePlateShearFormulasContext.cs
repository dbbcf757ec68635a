/*
 * Mutable bag of inputs and intermediate values for a base plate shear calculation. Every member
 * is a plain get/set property, so nothing is checked or derived here, and each value stays as last
 * written. Several names recur in sibling contexts, such as Nsd, Fc, ConnectorTensileArea and
 * ConnectorFy. They are declared separately in each interface, so setting one does not set the
 * others.
 */
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;

#nullable enable
namespace PrideZa.ConnectionBasicTypes;

public interface IBasePlateShearFormulasContext
{
    int NumOfTensionedAnchors { get; set; }
    double Nsd { get; set; }
    double PhiBr { get; set; }
    double PhiC { get; set; }
    double OmegaC { get; set; }
    double PhiS { get; set; }
    double Fc { get; set; }
    double AvcConeBreakoutArea { get; set; }
    double UnityCheckConeBreakoutResistance { get; set; }
    double UnityCheckBearingCapacity { get; set; }
    double ShearLugForce { get; set; }
    /// <summary>
    /// Shear Lug Force component in direction N2
    /// </summary>
    double ShearLugForceComponent { get; set; }
    ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }
    /// <summary>
    /// Horizontal area of the concrete cone (projected area)
    /// </summary>
    double ShearLugProjectionArea { get; set; }
    /// <summary>
    /// Compression force on concrete cone, used in Cast-In-Place scenario
    /// </summary>
    double CompForce { get; set; }
    double alphaV { get; set; }
    double psiAlphaV { get; set; }
    double Kc { get; set; }
    double ConnectorTensileArea { get; set; }
    double ConnectorFy { get; set; }
    double Ny { get; set; }
    double Pa { get; set; }
    double A { get; set; }
    /// <summary>
    /// Shear values come as separate x and y members (Avx/Avy, Vrdx/Vrdy, Vx/Vy), so each axis is
    /// set on its own.
    /// </summary>
    double Avx { get; set; }
    double Avy { get; set; }
    double b { get; set; }
    double BearingResistance { get; set; }
    double Fy { get; set; }
    double GammaC { get; set; }
    double GammaM0 { get; set; }
    double k1Factor { get; set; }
    double l { get; set; }
    /// <summary>
    /// ShearIronCss is the only string here and, with nullable enabled, is declared non-nullable.
    /// </summary>
    string ShearIronCss { get; set; }
    double SigmaRdmax { get; set; }
    double vFactor { get; set; }
    double Vrdx { get; set; }
    double Vrdy { get; set; }
    double Vx { get; set; }
    double Vy { get; set; }
    ShearForceTransferMethods ShearForceTransferMethod { get; set; }
}
