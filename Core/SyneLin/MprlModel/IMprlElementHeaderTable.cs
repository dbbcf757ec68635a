using System;
using System.Collections.Generic;

namespace SyneLin.MprlModel
{
  /// <summary>
  /// A table of element headers: its name, id and the headers it lists.
  /// </summary>
  public interface IMprlElementHeaderTable
  {
    string Name { get; set; }

    Guid UniqueTableID { get; set; }

    IList<IMprlElementHeader> Elements { get; }
  }
}
