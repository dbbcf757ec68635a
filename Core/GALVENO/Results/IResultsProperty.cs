using System;

namespace GALVENO.Results
{
  /// <summary>
  /// One result quantity: its name, unit, scale and the direction of its diagram.
  /// </summary>
  public interface IResultsProperty : IEquatable<IResultsProperty>
  {
    string Name { get; set; }

    int ID { get; set; }

    /// <summary>The component of the results the quantity reads.</summary>
    int magnitude { get; set; }
  }
}
