using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Two channels back to back, their toes outwards.
  /// </summary>
  public class CrossSection2Uo : PairCrossSection
  {
  }
}
