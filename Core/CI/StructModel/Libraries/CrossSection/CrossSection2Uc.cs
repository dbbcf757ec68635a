using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Two channels toe to toe.
  /// (No file of the first commit holds this class.)
  /// </summary>
  public class CrossSection2Uc : PairCrossSection
  {
  }
}
