using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace AnalysisModel
{
  /// <summary>
  /// A numbered list of ids that a derived card writes after its name and ID.
  /// </summary>
  public class BaseList : List<int>
  {
    public int ID { get; set; }

    /// <summary>
    /// The items in 8-column fields: 7 on the card's first line, after its name and ID, and 8 on
    /// each continuation line, which starts with "+" to match the "+" that ends the line before.
    /// </summary>
    protected string GetStringList()
    {
      StringBuilder str = new StringBuilder();
      int free = 7;
      foreach (int item in this)
      {
        if (free == 0)
        {
          str.Append(string.Format(CultureInfo.InvariantCulture, "{0,-8}\n{0,-8}", "+"));
          free = 8;
        }

        str.Append(string.Format(CultureInfo.InvariantCulture, "{0,-8}", item));
        --free;
      }

      return str.ToString();
    }
  }
}
