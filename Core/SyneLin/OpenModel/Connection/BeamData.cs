using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A member of a connection: the open model's member it stands for (OriginalModelId), its section,
  /// plates and cuts, and whether the connection adds it, it is a negative volume or the bearing member.
  /// </summary>
  public class BeamData : OpenElementId
  {
    public int Id { get; set; }

    public string Name { get; set; }

    public string OriginalModelId { get; set; }

    public bool IsAdded { get; set; }

    /// <summary>The open model's member an added member is.</summary>
    public ReferenceElement AddedMember { get; set; }

    public bool MirrorY { get; set; }

    public bool RefLineInCenterOfGravity { get; set; }

    public bool AutoAddCutByWorkplane { get; set; }

    public bool IsNegativeObject { get; set; }

    public bool IsBearingMember { get; set; }

    public string CrossSectionType { get; set; }

    public string MprlName { get; set; }

    public List<PlateData> Plates { get; set; }

    public List<CutData> Cuts { get; set; }
  }
}
