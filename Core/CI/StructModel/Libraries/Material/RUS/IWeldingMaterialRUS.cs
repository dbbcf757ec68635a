using PrideZa.ConnectionBasicTypes.Data;

namespace CI.StructModel.Libraries.Material.RUS
{
  /// <summary>
  /// A welding consumable by SP 16.13330: its welding kind and the position it is welded in.
  /// </summary>
  public interface IWeldingMaterialRUS : IWeldingMaterial
  {
    WeldingTypeSNIP WeldingType { get; }

    WeldPositionSNIP GetWeldPosition();
  }
}
