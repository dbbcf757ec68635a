using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// The settings the connection's presenters draw with (see <see cref="IConnectionPresenterSetup"/>).
  /// </summary>
  public class ConnectionPresenterSetup : IConnectionPresenterSetup
  {
    public PaletteSetting PaletteSetting { get; set; } = new PaletteSetting();

    public IList<IModelItem> SelectedItems { get; } = new List<IModelItem>();

    public double SizeOfMainElement { get; set; } = 10.0;

    public bool Report { get; set; }

    public MaxValueForPresentation MaxValueForPresentation { get; set; } = new MaxValueForPresentation();

    public double ConnectionScaleXYZ { get; set; } = 1.0;

    public bool DrawLCS { get; set; } = true;

    public bool DrawMemberLabel { get; set; } = true;

    public bool DrawConnectionLabel { get; set; }

    public bool DrawGroupLabel { get; set; }

    public bool DrawCustomLabels { get; set; }

    public bool DrawLoad { get; set; } = true;

    public bool DrawSolids { get; set; } = true;
  }
}
