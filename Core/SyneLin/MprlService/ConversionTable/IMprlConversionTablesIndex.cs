namespace SyneLin.MprlService.ConversionTable
{
  /// <summary>
  /// The tables that give the library's names for other programs' names of an element.
  /// </summary>
  public interface IMprlConversionTablesIndex
  {
  }
}
