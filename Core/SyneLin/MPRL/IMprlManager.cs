namespace SyneLin.MPRL
{
  /// <summary>
  /// The material and profile library as the program's services are handed it.
  /// </summary>
  public interface IMprlManager : IGetMprlElement
  {
  }
}
