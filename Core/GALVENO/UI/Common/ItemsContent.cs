using System.Collections;
using System.Windows.Documents;

namespace GALVENO.UI.Common
{
  /// <summary>
  /// A section of a protocol document that lists its items, one paragraph an item with the item's text.
  /// </summary>
  public class ItemsContent : Section
  {
    private IEnumerable itemsSource;

    public IEnumerable ItemsSource
    {
      get => itemsSource;
      set
      {
        itemsSource = value;
        Blocks.Clear();
        if (value != null)
        {
          foreach (var item in value)
          {
            Blocks.Add(new Paragraph(new Run(item?.ToString())));
          }
        }
      }
    }
  }
}
