using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a stiffener operation: the member it stiffens (RootObject) and the part it
  /// faces (ConnectedPart, a member or a plate), where along the member it stands (Height, and for
  /// several, HeightStep and Count), its side, shape, position, size, angle, material and weld.
  /// </summary>
  public interface IStiffenerParam
  {
    int ObjectId { get; }

    /// <summary>The member stiffened.</summary>
    IConnectedBeam RootObject { get; }

    /// <summary>The member or plate the stiffener faces; none for a stiffener placed along the member.</summary>
    IConnectionPart ConnectedPart { get; }

    /// <summary>A member that turns the stiffener to its direction; none to keep it square to the stiffened one.</summary>
    IConnectionPart ReferenceBeam { get; }

    /// <summary>For a member continuous through the joint: its segment that begins or the one that ends there.</summary>
    AddedMemberPartCode PartCode { get; }

    PlateSideCode Side { get; }

    PlateShapeCode Shape { get; }

    PlateShapeCode PlateShape { get; }

    PlateShapeCode StiffenerType { get; }

    PositionCode Position { get; }

    /// <summary>The plates' material by name; empty to take the stiffened member's.</summary>
    string MaterialName { get; }

    /// <summary>The plate's thickness (m); zero to take the stiffened member's plate's.</summary>
    double Thickness { get; }

    double Gap { get; }

    double Diameter { get; }

    double Offset { get; }

    double Extension { get; }

    double Width { get; }

    double StiffenerHeight { get; }

    double StiffenerWidth { get; }

    double StiffenerDiameter { get; }

    IList<IList<ValueCount>> Offsets { get; }

    double AngleBetweenStiffenerAndAxis { get; }

    double FlangeExtensionThickness { get; }

    /// <summary>Where the first stiffener stands from the reference point (m), and the step to the next.</summary>
    double Height { get; }

    double HeightStep { get; }

    /// <summary>The number of stiffeners (rounded up).</summary>
    double Count { get; }

    bool IsPartialHole { get; }

    /// <summary>True when the stiffener serves a fin plate.</summary>
    bool ForFinPlate { get; }

    IWeldDataParam Weld { get; }

    /// <summary>True for a plate of the member's own outline (owner shape).</summary>
    bool IsPlate() => Shape == PlateShapeCode.OwnerShape;

    bool IsAuto() => Position == PositionCode.Auto;

    bool IsStiffenerForFIN() => ForFinPlate;
  }
}
