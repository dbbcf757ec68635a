using SyneLin.Connections.Model;
using System.Linq;

namespace SyneLin.Connections.Commands
{
    using System;
  using System.Windows;

  using CI.Geometry2D;
  using CI.Geometry3D;
  using CI.StructModel.Libraries.Material;

  using SyneLin.OpenModel;
  using SyneLin.Connections.Data;
    using PrideZa.ConDesignProposer;

    using Model;
  using Point3D = CI.Geometry3D.Point3D;
  using Vector3D = CI.Geometry3D.Vector3D;
  using                     GeomPoint3D = CI.Geometry3D.IPoint3D;

  /// <summary>
  /// Stiffener command.
  /// </summary>
  public sealed partial class StiffenerCommand : ConnectionCommandBase
  {

    #region Private Classes

    /// <summary>
    /// <see cref="StiffenerCommand"/> model definition.
    /// </summary>
    private class StiffenerGeometry
    {
      #region Properties

      /// <summary>
      /// Context.
      /// </summary>
      internal IScriptExecutionContext Context { get; set; }

      /// <summary>
      /// Connection model.
      /// </summary>
      internal IConnectionModel Model { get; set; }

      /// <summary>
      /// Command parameters.
      /// </summary>
      internal IStiffenerParam Parameters { get; set; }

      /// <summary>
      /// Bounds of css.
      /// </summary>
      internal Rect CssBounds { get; set; }

      /// <summary>
      /// Center position of web.
      /// </summary>
      internal double CenterWebPosition { get; set; }

      /// <summary>
      /// Top flange thickness.
      /// </summary>
      internal double TopFlangeThickness { get; set; }

      /// <summary>
      /// Bottom flange thickness.
      /// </summary>
      internal double BottomFlangeThickness { get; set; }

      /// <summary>
      /// Web thickness.
      /// </summary>
      internal double WebThickness { get; set; }

      /// <summary>
      /// Offset from center of web.
      /// </summary>
      internal double Offset { get; set; }

      /// <summary>
      /// Angle.
      /// </summary>
      internal double Angle { get; set; }

      /// <summary>
      /// Thickness.
      /// </summary>
      internal double Thickness { get; set; }

      /// <summary>
      /// Material for stiffener.
      /// </summary>
      internal IMaterial Material { get; set; }

      /// <summary>
      /// State whether stiffener is on right side.
      /// </summary>
      internal bool IsOnRightSide { get; set; }

      /// <summary>
      /// Connected plates.
      /// </summary>
      internal SyneLin.Connections.Model.IPlate[] ConnectedPlates { get; set; }

      /// <summary>
      /// Chamfer size.
      /// </summary>
      internal double ChamferSize { get; set; }

      /// <summary>
      /// Mirror stiffener in y direction.
      /// </summary>
      internal bool MirrorY { get; set; }

      /// <summary>
      /// Mirror stiffener in z direction.
      /// </summary>
      internal bool MirrorZ { get; set; }

      /// <summary>
      /// Declare stiffener is located on web of member.
      /// </summary>
      internal bool ReferenceMemberLocatedOnMemberWeb { get; set; }

      /// <summary>
      /// Gets coordinate of the left edge of stiffener.
      /// </summary>
      internal double LeftEdgeCoordinate
      {
        get
        {
          // MirrorZ flips the sign of the final result only, after every other term is worked out.
          double sign = this.MirrorZ ? -1 : 1;
          // The left edge sits beyond the section's left bound by the top flange thickness and the
          // offset. For example, a bound of -100, a flange of 10 and an offset of 5 give -115.
          double edge = this.CssBounds.Left - this.TopFlangeThickness - this.Offset;
          if (this.ReferenceMemberLocatedOnMemberWeb)
          {
            return sign * edge;
          }

          // Off the web, the edge is stretched along the inclined plate by 1/|cos|, and half the
          // plate thickness times |tan| is added outward. For example, with edge -115, a 60° angle
          // (π/3, since Math.Cos takes radians) and thickness 10, this gives -230 - 8.66 =
          // -238.66. An angle near ±π/2 makes the division blow up.
          return sign * ((edge / Math.Abs(Math.Cos(this.Angle))) - Math.Abs(0.5 * this.Thickness * Math.Tan(this.Angle)));
        }
      }

      /// <summary>
      /// Gets coordinate of the right edge of stiffener.
      /// </summary>
      internal double RightEdgeCoordinate
      {
        get
        {
          double sign = this.MirrorZ ? -1 : 1;
          // The right edge mirrors the left one: the bottom flange thickness and the offset are
          // added outward.
          double edge = this.CssBounds.Right + this.BottomFlangeThickness + this.Offset;
          if (this.ReferenceMemberLocatedOnMemberWeb)
          {
            return sign * edge;
          }

          // This mirrors the left edge, but the thickness term is added because this edge lies on
          // the positive side.
          return sign * ((edge / Math.Abs(Math.Cos(this.Angle))) + Math.Abs(0.5 * this.Thickness * Math.Tan(this.Angle)));
        }
      }

      /// <summary>
      /// Gets coordinate of stiffener at the web.
      /// </summary>
      internal double WebCenterCoordinate
      {
        get
        {
          // The web face is offset by half the web thickness plus Offset. MirrorY flips the whole
          // value.
          double position = (this.MirrorY ? -1 : 1) * (this.CenterWebPosition + ((0.5 * this.WebThickness) + this.Offset));
          if (this.ReferenceMemberLocatedOnMemberWeb)
          {
            // On the web, the web side is pushed out by half the plate thickness times |tan|. At
            // angle 0 the shift is zero.
            double shift = Math.Abs(0.5 * this.Thickness * Math.Tan(this.Angle));
            return position + ((this.MirrorY ? -1 : 1) * shift);
          }

          return position;
        }
      }

      /// <summary>
      /// Gets coordinate of stiffener at the flange side.
      /// </summary>
      internal double FlangeSideCoordinate
      {
        get
        {
          // Parameter offsets smaller than 1e-09 count as zero. A null Parameters also falls back
          // to the section bounds.
          bool hasParameterOffset = this.Parameters != null && Math.Abs(this.Parameters.Offset) > 1e-09;

          double rightSide = (this.MirrorY ? -1 : 1) * (hasParameterOffset
            ? this.CenterWebPosition + (this.Parameters.Offset + this.Offset + (0.5 * this.WebThickness))
            : this.CssBounds.Bottom);

          // Math.Abs is taken before the mirror sign, so the left side's sign depends only on
          // MirrorY.
          double leftSide = (this.MirrorY ? -1 : 1) * Math.Abs(hasParameterOffset
            ? this.CenterWebPosition - (this.Parameters.Offset + this.Offset + (0.5 * this.WebThickness))
            : this.CssBounds.Top);

          if (this.ReferenceMemberLocatedOnMemberWeb)
          {
            double shift = Math.Abs(0.5 * this.Thickness * Math.Tan(this.Angle));
            // On the web, the chosen side is stretched by 1/|cos| and then pulled back by half the
            // thickness times |tan|.
            double position = (this.IsOnRightSide ? rightSide : leftSide) / Math.Abs(Math.Cos(this.Angle));
            return position - shift;
          }

          return this.IsOnRightSide ? rightSide : leftSide;
        }
      }

      /// <summary>
      /// Gets chamfer size mirrored in y direction.
      /// </summary>
      internal double MirroredYLength => (this.MirrorY ? -1 : 1) * this.ChamferSize;

      /// <summary>
      /// Gets chamfer size mirrored in z direction.
      /// </summary>
      internal double MirroredZLength => (this.MirrorZ ? -1 : 1) * this.ChamferSize;

      /// <summary>The names the other pieces read these values under.</summary>
      internal IScriptExecutionContext ExecutionContext { get => this.Context; set => this.Context = value; }

      internal IConnectionModel ConnectionModel { get => this.Model; set => this.Model = value; }

      internal IConnectionModel Connection { get => this.Model; set => this.Model = value; }

      internal IStiffenerParam Parameter { get => this.Parameters; set => this.Parameters = value; }

      internal IStiffenerParam Stiffener { get => this.Parameters; set => this.Parameters = value; }

      internal Rect Bounds { get => this.CssBounds; set => this.CssBounds = value; }

      internal double FirstThickness { get => this.TopFlangeThickness; set => this.TopFlangeThickness = value; }

      internal double SecondThickness { get => this.BottomFlangeThickness; set => this.BottomFlangeThickness = value; }

      internal double ThirdThickness { get => this.WebThickness; set => this.WebThickness = value; }

      internal bool IsMirroredY { get => this.MirrorY; set => this.MirrorY = value; }

      internal bool IsMirroredZ { get => this.MirrorZ; set => this.MirrorZ = value; }

      internal bool IsMirrored => this.MirrorZ;

      internal SyneLin.Connections.Model.IPlate[] Plates { get => this.ConnectedPlates; set => this.ConnectedPlates = value; }

      internal SyneLin.Connections.Model.IPlate[] WebEndPlates { get => this.ConnectedPlates; set => this.ConnectedPlates = value; }

      internal IConnectedBeam Beam { get; set; }

      internal IConnectedBeam Member { get => this.Beam; set => this.Beam = value; }

      internal bool CutHoles { get; set; }

      internal PlateShapeCode PlateShape { get; set; }

      internal double ExtensionThickness { get; set; }

      internal bool IsWeldedToFlange { get; set; }

      internal double WebEndCutHeight => this.ChamferSize;

      #endregion Properties
    }

    /// <summary>
    /// Tube member stiffener model definition.
    /// </summary>
    internal class ConnectionContext
    {
      #region Properties

      /// <summary>
      /// Context.
      /// </summary>
      internal IScriptExecutionContext Context { get; set; }

      /// <summary>
      /// Material.
      /// </summary>
      internal IMaterial Material { get; set; }

      /// <summary>
      /// Connection.
      /// </summary>
      internal IConnectionModel Model { get; set; }

      /// <summary>
      /// Command parameters.
      /// </summary>
      internal IStiffenerParam Parameters { get; set; }

      /// <summary>
      /// Thickness.
      /// </summary>
      internal double Thickness { get; set; }

      /// <summary>
      /// Tubular member from which it is calculated.
      /// </summary>
      internal IConnectedBeam TubeMember { get; set; }

      /// <summary>The names the other pieces read these values under.</summary>
      internal IScriptExecutionContext ExecutionContext { get => this.Context; set => this.Context = value; }

      internal IConnectionModel ConnectionModel { get => this.Model; set => this.Model = value; }

      internal IConnectionModel Connection { get => this.Model; set => this.Model = value; }

      internal IStiffenerParam Parameter { get => this.Parameters; set => this.Parameters = value; }

      internal IStiffenerParam Definition { get => this.Parameters; set => this.Parameters = value; }

      internal IConnectedBeam Beam { get => this.TubeMember; set => this.TubeMember = value; }

      internal IConnectedBeam Member { get => this.TubeMember; set => this.TubeMember = value; }

      internal IConnectedBeam coupledBeam => this.TubeMember;

      internal double StiffenerThickness => this.Thickness;

      internal WeldTypeCode weldType => this.Parameters.Weld.WeldType;

      internal PlateSideCode sidesMask => this.Parameters.Side;

      #endregion Properties
    }

    #endregion Private Classes
  }
}
