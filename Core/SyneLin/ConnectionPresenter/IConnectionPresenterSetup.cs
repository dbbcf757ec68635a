using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// What the connection's presenters draw and how: the selected items, the size of the main
  /// member the symbols are scaled to, the largest values shown, and which parts and labels are
  /// drawn.
  /// </summary>
  public interface IConnectionPresenterSetup : IStructMemberPresenterSetup
  {
    IList<IModelItem> SelectedItems { get; }

    double SizeOfMainElement { get; }

    /// <summary>Whether the view is drawn for a report (larger fonts).</summary>
    bool Report { get; }

    MaxValueForPresentation MaxValueForPresentation { get; }

    double ConnectionScaleXYZ { get; }

    bool DrawLCS { get; }

    bool DrawMemberLabel { get; }

    bool DrawConnectionLabel { get; }

    bool DrawGroupLabel { get; }

    bool DrawCustomLabels { get; }

    bool DrawLoad { get; }

    bool DrawSolids { get; }
  }
}
