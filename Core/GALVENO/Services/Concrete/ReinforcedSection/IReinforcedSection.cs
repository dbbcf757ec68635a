namespace GALVENO.Services.Concrete.ReinforcedSection
{
  /// <summary>
  /// A reinforced concrete section of a member.
  /// </summary>
  public interface IReinforcedSection
  {
  }
}
