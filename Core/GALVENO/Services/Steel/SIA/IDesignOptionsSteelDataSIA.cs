namespace GALVENO.Services.Steel.SIA
{
  /// <summary>
  /// The check settings of an SIA steel design group.
  /// </summary>
  public interface IDesignOptionsSteelDataSIA
  {
  }
}
