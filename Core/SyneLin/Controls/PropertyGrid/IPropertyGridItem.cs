using System;
using System.Collections;

namespace SyneLin.Controls.PropertyGrid
{
  /// <summary>
  /// A property shown in the property grid: its name, category and type, its value, and the values
  /// a choice offers (null for a free value).
  /// </summary>
  public interface IPropertyGridItem
  {
    string Name { get; }

    string Category { get; }

    Type PropertyType { get; }

    object Value { get; set; }

    IEnumerable Items { get; }
  }
}
