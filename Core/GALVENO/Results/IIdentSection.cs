namespace GALVENO.Results
{
  /// <summary>
  /// A result section, at a distance from the start of its item.
  /// </summary>
  public interface IIdentSection
  {
    double GetDx();

    void SetDx(double dx);

    IIdentSection Clone();
  }
}
