using System;
using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
  /// <summary>
  /// Flags allows combined values, e.g. Plate | Beam is 3.
  /// </summary>
  [Flags]
  internal enum AsObjectType { None = 0, Plate = 1, Beam = 2 }

  internal class WeldDescriptor
  {
    internal long AsWeldId { get; set; }
    internal WeldData Weld { get; set; }

    // first structure member 
    internal AsObjectType FirstObjType { get; set; }

    // id of the beam or plate
    internal string FirstObjAsId { get; set; }

    /// <summary>
    /// Operation ids stay 0 unless set; object types default to None.
    /// </summary>
    internal int FirstObjOperationId { get; set; }

    // second structure member
    internal AsObjectType SecondObjType { get; set; }

    // id of the beam or plate
    internal string SecondObjAsId { get; set; }

    internal int SecondObjOperationId { get; set; }

    internal bool WeldByMultiContourNotch { get; set; }

    internal WeldDescriptor()
    {
      WeldByMultiContourNotch = false;
    }

  }
}
