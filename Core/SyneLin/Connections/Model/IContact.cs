using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Parts in contact through a grid: the grid's system and the plates it joins, from the head's side.
  /// </summary>
  public interface IContact
  {
    IMatrix44 LCS { get; }

    IList<IConnectorGridPart> ConnectedParts { get; }
  }
}
