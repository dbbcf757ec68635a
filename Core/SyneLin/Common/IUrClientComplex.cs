namespace SyneLin.Common
{
  /// <summary>
  /// A settings wrapper whose properties are read and written by name (UrClientComplex).
  /// </summary>
  public interface IUrClientComplex
  {
  }
}
