using System;
using SyneLin.MprlModel;

namespace SyneLin.MPRL
{
  /// <summary>
  /// Gives a library element by its name: from the table with that id, or (with an empty id) from the
  /// tables the filter lets through.
  /// </summary>
  public interface IGetMprlElement
  {
    IMprlElement GetMprlElement(string elementName, Guid mprlTableId, IMprlFilter filter = null, string[] nameConversionTable = null);
  }
}
