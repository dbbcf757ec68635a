using System.Collections.Generic;

namespace GALVENO.Services.SteelSetup.SetupEC
{
  /// <summary>
  /// The deflection limits of the steel setup, one for each kind of member.
  /// </summary>
  public interface IDeflectionLimits
  {
    IList<DeflectionLimitItem> Items { get; set; }
  }
}
