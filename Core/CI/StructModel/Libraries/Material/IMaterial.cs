using CI.DataModel;

namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// A material of the model.
  /// </summary>
  public interface IMaterial : IModelItem
  {
    /// <summary>The kind of the material, as the interface it implements gives it.</summary>
    SyneLin.WsLibCssService.MaterialType MaterialType => this is IMatSteel ? SyneLin.WsLibCssService.MaterialType.Steel
      : this is IMatConcrete ? SyneLin.WsLibCssService.MaterialType.eCONCRETE
      : this is IWeldingMaterial ? SyneLin.WsLibCssService.MaterialType.eWELD : SyneLin.WsLibCssService.MaterialType.GENERAL;

    string GetName() => Name;

    /// <summary>The modulus of elasticity (Pa); a material that gives none has NaN.</summary>
    double E => double.NaN;

    /// <summary>The shear modulus (Pa); a material that gives none has NaN.</summary>
    double G => double.NaN;

    /// <summary>Poisson's ratio; a material that gives none has NaN.</summary>
    double Poisson => double.NaN;

    /// <summary>The density (kg/m3); a material that gives none has 0.</summary>
    double UnitMass => 0.0;

    /// <summary>The coefficient of thermal expansion (1/K); a material that gives none has 0.</summary>
    double ThermalExpansion => 0.0;
  }
}
