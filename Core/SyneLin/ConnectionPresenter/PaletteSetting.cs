using System.Windows.Media;
using SyneLin.WsBase.SharedSettings;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// The colours the connection's 3D view draws its parts in, and whether it draws them
  /// see-through.
  /// </summary>
  public class PaletteSetting
  {
    public Color Members { get; set; } = Color.FromRgb(150, 190, 240);

    public Color Plates { get; set; } = Color.FromRgb(50, 75, 140);

    public Color Bolts { get; set; } = Color.FromRgb(255, 210, 0);

    public Color Welds { get; set; } = Color.FromRgb(255, 210, 0);

    public Color Concrete { get; set; } = Color.FromRgb(180, 180, 180);

    /// <summary>The colour of the selected parts.</summary>
    public Color Current { get; set; } = Color.FromRgb(243, 110, 34);

    public Color SteelLoad { get; set; } = Color.FromRgb(9, 255, 0);

    public Color SteelSupport { get; set; } = Color.FromRgb(255, 0, 0);

    public Transparency TransparencySetting { get; set; } = Transparency.Disabled;
  }
}
