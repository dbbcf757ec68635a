/*
 * Draws I-section and rod outlines into a Scene2D and exposes the bindable state of the
 * floor-structure editor: view mode, current beams and connection, connection plate thicknesses,
 * joint loads and side-symmetry flags. DisplayBeamConnDetail and DisplayGirderConnDetail set the
 * current beam and connection indices and then switch FloorStructureView, whose setter refreshes
 * the scene and the titles that depend on it. CurrentBeamIndexA and CurrentBeamIndexB hold -1 when
 * that side has no beam at the shown connection, and many getters fall back to 0 or "not
 * connected" in that case. The EditBothSidesInDetail and EditEveryBeamInDetail flags decide
 * whether a plate thickness change touches one beam, a whole side, or both sides.
 * DrawSceneFloorStructure picks the drawing routine for the current view and stores the result in
 * MainScene.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.CalcController;
using Pelvilor.Resources.Properties;
using System.Windows.Media;
using Pelvilor.DataModel.Profiles;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.DataModel.MezzanineFloors;
using CI;
using Pelvilor.Common.Scene;

namespace Pelvilor.MezzanineFloors.ViewModels {
  public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData> {
    /// <summary>
    /// Builds the outline of ProfileGirderBeam with one outer flange corner at (X, Y). Values[0] is
    /// used as total height, [1] as flange width, [4] as flange thickness, [3] as web thickness and
    /// [5] as fillet radius. For RightEndOfBeam the section extends toward +X; any other
    /// orientation mirrors it toward -X.
    /// </summary>
    private void DrawIPE(Scene2D Scene, double X, double Y, ConnectionOrientation or, System.Windows.Media.Pen pen, System.Windows.Media.Brush brush) {
      var d = ProfileGirderBeam;
      var h = d.Values[0];
      var b = d.Values[1];
      var tf = d.Values[4];
      var tw = d.Values[3];
      var r = d.Values[5];
      // Walks the outline from the top-left corner around both flanges and the web. Each fillet is
      // approximated by three points: the flange point, one offset by r/3 on both axes, and the
      // web point. Example: b = 150, tw = 7.1, r = 15 puts the right web face at x = 78.55 and the
      // fillet's flange end at x = 93.55.
      var contour = new List<Point>() {
        new Point(0, 0),
        new Point(b, 0),
        new Point(b, tf),
        new Point((b+tw)/2+r,tf),
        new Point((b+tw)/2+r/3,tf+r/3),
        new Point((b+tw)/2,tf+r),
        new Point((b+tw)/2,h-tf-r),
        new Point((b+tw)/2+r/3, h-tf-r/3),
        new Point((b+tw)/2+r,h-tf),
        new Point(b,h-tf),
        new Point(b,h),
        new Point(0,h),
        new Point(0,h-tf),
        new Point((b-tw)/2-r,h-tf),
        new Point((b-tw)/2-r/3, h-tf-r/3),
        new Point((b-tw)/2,h-tf-r),
        new Point((b-tw)/2,tf+r),
        new Point((b-tw)/2-r/3,tf+r/3),
        new Point((b-tw)/2-r,tf),
        new Point(0, tf)
      }.Close();

      // Only X is mirrored, about the vertical line through X; Y offsets are added unchanged in
      // both orientations.
      var contour2 = new List<Point>();
      for (int i = 0; i < contour.Count; i++) {
        if (or == ConnectionOrientation.RightEndOfBeam) {
          contour2.Add(new Point(X + contour[i].X, Y + contour[i].Y));
        } else {
          contour2.Add(new Point(X - contour[i].X, Y + contour[i].Y));
        }
      }

      Scene.AddPolygon(contour2, pen, brush);
    }

    /// <summary>
    /// Draws a rod as a rectangle of the given length starting at X and centred vertically on Y.
    /// With drawThread, slanted lines span the full diameter, each diameter/5 wide, with starts
    /// 0.8·diameter apart. A line is drawn only if its end stays left of X + length. Example:
    /// diameter 10 and length 30 give lines starting at X, X+8, X+16 and X+24; the line starting at
    /// X+32 would end at X+34, so it is not drawn.
    /// </summary>
    private void DrawRod(Scene2D scene, double X, double Y, double length, double diameter,
      System.Windows.Media.Brush brush, bool drawThread) {
      scene.AddRectangle(new Rect(new Point(X, Y - diameter / 2), new Point(X + length, Y + diameter / 2)),
        Scene2D.DefaultPen, brush);

      if (drawThread) {
        var threadDistanceVector = new Vector(diameter / 5, diameter);
        var threadGap = new Vector(diameter * 0.8, 0);
        Point threadStartPoint = new Point(X, Y - diameter / 2);
        while ((threadStartPoint + threadDistanceVector).X < X + length) {
          scene.AddLine(threadStartPoint, threadStartPoint + threadDistanceVector, Scene2D.DefaultPen);
          threadStartPoint += threadGap;
        }
      }
    }
    /// <summary>
    /// Any view other than the beam-connection detail clears both current beam indices to -1. This
    /// clearing and the scene refresh run on every assignment, even when the value does not change.
    /// </summary>
    public FloorStructureViewEnum FloorStructureView {
      get { return floorStructureView; }
      set {
        Set(() => FloorStructureView, ref floorStructureView, value);
        if (FloorStructureView != FloorStructureViewEnum.DetailBeamsConnection) {
          CurrentBeamIndexA = -1;
          CurrentBeamIndexB = -1;
        }
        ResultChangedUpdateScene();
        RaisePropertyChanged(() => EditBothSidesEnabled);
        RaisePropertyChanged(() => DetailSceneTitle1);
        RaisePropertyChanged(() => DetailSceneTitle2);
      }
    }

    public double BetweenBeamInit {
      get { return betweenBeamInit; }
      set { Set(() => BetweenBeamInit, ref betweenBeamInit, value); }
    }

    public double ToFirstBeamInit {
      get { return toFirstBeamInit; }
      set { Set(() => ToFirstBeamInit, ref toFirstBeamInit, value); }
    }

    public int NumberOfBeamsInit {
      get { return numberOfBeamsInit; }
      set { Set(() => NumberOfBeamsInit, ref numberOfBeamsInit, value); }
    }

    public double BeamsCroppedLength {
      get { return beamsCroppedLength; }
      set { Set(() => BeamsCroppedLength, ref beamsCroppedLength, value); }
    }

    public string ErrorText {
      get { return this.errorText; }
      set { Set(() => ErrorText, ref errorText, value); }
    }

    /// <summary>
    /// Empty in the whole view. Otherwise the connection index is appended directly after the short
    /// join label, with no space.
    /// </summary>
    public string DetailSceneTitle1 {
      get {
        return FloorStructureView == FloorStructureViewEnum.Whole
          ? "" :
          Resources.Properties.Resources.JoinDetail + " " + Resources.Properties.Resources.JoinShort +
          currentConnectionIndex;
      }
    }

    /// <summary>
    /// Adds the illustrative-image note in a detail view when Results is not a
    /// FloorStructureResults or lacks beams on either side or girders. The null-conditional on the
    /// first cast stops the later casts from being dereferenced when the first test is already
    /// true.
    /// </summary>
    public string DetailSceneTitle2 {
      get {
        return FloorStructureView != FloorStructureViewEnum.Whole &&
          ((Results as FloorStructureResults)?.BeamsA == null || (Results as FloorStructureResults).BeamsB == null ||
          (Results as FloorStructureResults).Girders == null) ? " (" + Resources.Properties.Resources.IllustrativeImage + ")" : "";
      }
    }

    /// <summary>
    /// BuildConnectionPoints receives Walls and runs before Walls is read. Walls[0] and [1] are
    /// side A's first and last walls, and [2] and [3] are side B's. In symmetric mode side A's
    /// walls are written to both side B and slots 2 and 3, so those slots match side A. Beam groups
    /// are recomputed last, after the walls are assigned.
    /// </summary>
    public void UpdateWall() {
      Controller.BuildConnectionPoints(BeamsA, BeamsB, GirderLength, this.FloorStructureType, Walls);
      BeamsA.WallsFirst = Walls[0];
      BeamsA.WallsLast = Walls[1];
      if (EditBothSidesOfStructure) {
        BeamsB.WallsFirst = Walls[0];
        BeamsB.WallsLast = Walls[1];
        Walls[2] = Walls[0];
        Walls[3] = Walls[1];
      } else {
        BeamsB.WallsFirst = Walls[2];
        BeamsB.WallsLast = Walls[3];
      }

      BeamsA.ComputeBeamsGroups();
      BeamsB.ComputeBeamsGroups();
    }

    /// <summary>
    /// Connection points are built before the removal, so connection indices refer to the layout as
    /// it was. Tags below MaxNumberOfBeams address side A directly. Tags from MaxNumberOfBeams up
    /// to MaxNumberOfBeams+48 address side B at tag−50; for example, tag 53 removes B index 3 when
    /// 53 ≥ MaxNumberOfBeams. Only a side-A removal looks up a connection, and that connection's
    /// joint-load entry is removed only if the connection lacked a beam on one side.
    /// </summary>
    public void RemoveBeam(int SelectedObjectTag) {
      List<ConnectionPoint> globalConnections = Controller.BuildConnectionPoints(BeamsA, BeamsB, GirderLength, this.FloorStructureType, Walls);
      int selectedConnectionIndex = -1;
      if (SelectedObjectTag < MaxNumberOfBeams) {
        BeamsA.RemoveItemAt(SelectedObjectTag);
        selectedConnectionIndex = globalConnections.FirstIndexOf((c) => c.BeamAIndex == SelectedObjectTag);
      } else if (SelectedObjectTag < (MaxNumberOfBeams + 49)) {
        BeamsB.RemoveItemAt(SelectedObjectTag - 50);
      }
      if (selectedConnectionIndex >= 0) {
        var conn = globalConnections[selectedConnectionIndex];
        if (conn.BeamA == null || conn.BeamB == null) {
          GirderJointLoads.RemoveAt(selectedConnectionIndex);
        }

      }
    }
    /// <summary>
    /// The tag only chooses the side. The loads cleared are those of CurrentConnectionIndex, mapped
    /// to slot index−2 as in the load getters: the first and second force values for side A, the
    /// third and fourth for side B.
    /// </summary>
    public void RemoveConnectionInput(int SelectedObjectTag) {
      if (SelectedObjectTag < MaxNumberOfBeams) {
        GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue, CurrentConnectionIndex - 2)] = 0;
        GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue2, CurrentConnectionIndex - 2)] = 0;
      } else if (SelectedObjectTag < (MaxNumberOfBeams + 49)) {
        GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue3, CurrentConnectionIndex - 2)] = 0;
        GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue4, CurrentConnectionIndex - 2)] = 0;
      }
    }

    /// <summary>
    /// Side A beam at the shown connection, or -1 for none. The setter does no equality check and
    /// always notifies every property derived from it, including the B-side edit flags.
    /// </summary>
    private int CurrentBeamIndexA {
      get { return currentBeamIndexA; }
      set {
        currentBeamIndexA = value;
        RaisePropertyChanged(() => CurrentBeamIndexA);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessA);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumA);
        RaisePropertyChanged(() => IsBeamConnectedA);
        RaisePropertyChanged(() => BothConnected);
        RaisePropertyChanged(() => EditBSideEnabledInDetail);
      }
    }

    private int CurrentBeamIndexB {
      get { return currentBeamIndexB; }
      set {
        currentBeamIndexB = value;
        RaisePropertyChanged(() => CurrentBeamIndexB);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessB);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumB);
        RaisePropertyChanged(() => IsBeamConnectedB);
        RaisePropertyChanged(() => BothConnected);
        RaisePropertyChanged(() => EditBSideEnabledInDetail);
      }
    }

    /// <summary>
    /// canDeleteResultsDuringChange is held false while the four load properties are re-announced
    /// and the load collection grows, and is restored afterward. Zero entries are appended until
    /// NumberOfForces exceeds the index. Example: with 3 forces and index 5, three entries are
    /// added so the count reaches 6.
    /// </summary>
    public int CurrentConnectionIndex {
      get { return currentConnectionIndex; }
      set {
        Set(() => CurrentConnectionIndex, ref currentConnectionIndex, value);
        RaisePropertyChanged(() => DetailSceneTitle1);

        canDeleteResultsDuringChange = false;
        RaisePropertyChanged(() => CurrentGirderJointLoadDead);
        RaisePropertyChanged(() => CurrentGirderJointLoadLive);
        RaisePropertyChanged(() => CurrentGirderJointLoadDeadRight);
        RaisePropertyChanged(() => CurrentGirderJointLoadLiveRight);

        if (currentConnectionIndex >= GirderJointLoads.NumberOfForces) {
          while (currentConnectionIndex >= GirderJointLoads.NumberOfForces) {
            GirderJointLoads.Add(0, 0, 0, 0, 0);
          }
        }
        canDeleteResultsDuringChange = true;

      }
    }
    /// <summary>
    /// Reads 0 when side A has no current beam. In every-beam mode the setter writes the value to
    /// all side-A beams, otherwise only to the current one. With both-sides editing on, the same
    /// rule is applied to side B, and both sides' properties are re-announced.
    /// </summary>
    public double CurrentBeamConnPlateThicknessA {
      get { return CurrentBeamIndexA == -1 ? 0 : BeamsA.GetPlateThickness(CurrentBeamIndexA); }
      set {
        if (EditEveryBeamInDetail) {
          BeamsA.SetPlateThickness(value);
        } else {
          BeamsA.SetPlateThickness(CurrentBeamIndexA, value);
        }

        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessA);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumA);

        if (EditBothSidesInDetail) {
          if (EditEveryBeamInDetail) {
            BeamsB.SetPlateThickness(value);
          } else {
            BeamsB.SetPlateThickness(CurrentBeamIndexB, value);
          }

          RaisePropertyChanged(() => CurrentBeamConnPlateThicknessB);
          RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumB);
        }
      }
    }

    /// <summary>
    /// Connections 0 and 1 carry no joint load and read as 0. From 2 onward, connection n maps to
    /// load slot n−2, so connection 4 uses slot 2. The setter applies the same offset without the
    /// guard.
    /// </summary>
    public double CurrentGirderJointLoadDead {
      get { return CurrentConnectionIndex < 2 ? 0 : GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue, CurrentConnectionIndex - 2)]; }
      set {
        GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue, CurrentConnectionIndex - 2)] = value;
        RaisePropertyChanged(() => CurrentGirderJointLoadDead);
      }
    }

    public double CurrentGirderJointLoadLive {
      get { return CurrentConnectionIndex < 2 ? 0 : GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue2, CurrentConnectionIndex - 2)]; }
      set {
        GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue2, CurrentConnectionIndex - 2)] = value;
        RaisePropertyChanged(() => CurrentGirderJointLoadLive);
      }
    }

    public double CurrentGirderJointLoadDeadRight {
      get { return CurrentConnectionIndex < 2 ? 0 : GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue3, CurrentConnectionIndex - 2)]; }
      set {
        GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue3, CurrentConnectionIndex - 2)] = value;
        RaisePropertyChanged(() => CurrentGirderJointLoadDeadRight);
      }
    }

    public double CurrentGirderJointLoadLiveRight {
      get { return CurrentConnectionIndex < 2 ? 0 : GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue4, CurrentConnectionIndex - 2)]; }
      set {
        GirderJointLoads[LoadForcesCollection.GetPropertyId(LoadForcePropertyName.ForceValue4, CurrentConnectionIndex - 2)] = value;
        RaisePropertyChanged(() => CurrentGirderJointLoadLiveRight);
      }
    }

    /// <summary>
    /// Mirror of the side-A thickness property: writes side B first, then side A when both-sides
    /// editing is on.
    /// </summary>
    public double CurrentBeamConnPlateThicknessB {
      get { return CurrentBeamIndexB == -1 ? 0 : BeamsB.GetPlateThickness(CurrentBeamIndexB); }
      set {
        if (EditEveryBeamInDetail) {
          BeamsB.SetPlateThickness(value);
        } else {
          BeamsB.SetPlateThickness(CurrentBeamIndexB, value);
        }

        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessB);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumB);

        if (EditBothSidesInDetail) {
          if (EditEveryBeamInDetail) {
            BeamsA.SetPlateThickness(value);
          } else {
            BeamsA.SetPlateThickness(CurrentBeamIndexA, value);
          }
          RaisePropertyChanged(() => CurrentBeamConnPlateThicknessA);
          RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumA);
        }
      }
    }

    /// <summary>
    /// The enum's integer value is the thickness times 1000, rounded by Convert.ToInt32. For
    /// example, 0.012 reads as 12, and setting 12 stores 0.012.
    /// </summary>
    public BeamConnPlateThicknessEnum CurrentBeamConnPlateThicknessEnumA {
      get { return (BeamConnPlateThicknessEnum)Convert.ToInt32(CurrentBeamConnPlateThicknessA * 1000); }
      set { CurrentBeamConnPlateThicknessA = (int)value / 1000.0; }
    }

    public BeamConnPlateThicknessEnum CurrentBeamConnPlateThicknessEnumB {
      get { return (BeamConnPlateThicknessEnum)Convert.ToInt32(CurrentBeamConnPlateThicknessB * 1000); }
      set { CurrentBeamConnPlateThicknessB = (int)value / 1000.0; }
    }


    public IsBeamConnected IsBeamConnectedA {
      get { return (this.CurrentBeamIndexA == -1) ? IsBeamConnected.BeamNotConnected : IsBeamConnected.BeamConnected; }
    }

    public IsBeamConnected IsBeamConnectedB {
      get { return (this.CurrentBeamIndexB == -1) ? IsBeamConnected.BeamNotConnected : IsBeamConnected.BeamConnected; }
    }

    /// <summary>
    /// The enum is cast directly to and from the stored integer count.
    /// </summary>
    public NumberOfNutsEnum NumOfGirderConnNutsEnum {
      get { return (NumberOfNutsEnum)NumOfGirderConnNuts; }
      set { NumOfGirderConnNuts = (int)value; }
    }

    public NumberOfNutsEnum NumOfConnBoltsColumnsEnum {
      get { return (NumberOfNutsEnum)NumOfConnBoltsColumns; }
      set { NumOfConnBoltsColumns = (int)value; }
    }

    /// <summary>
    /// Turning this on copies side A's thickness onto side B when both sides have a current beam,
    /// per beam or per side depending on EditEveryBeamInDetail. If only one side has a beam, a copy
    /// happens only in every-beam mode, spreading that beam's value over the other whole side.
    /// Turning it off changes no data. Notifications are raised in either case.
    /// </summary>
    public bool EditBothSidesInDetail {
      get { return editBothSidesInDetail; }
      set {
        editBothSidesInDetail = value;
        if (value) {
          if (CurrentBeamIndexA == -1) {
            if (EditEveryBeamInDetail) {
              BeamsA.SetPlateThickness(BeamsB.GetPlateThickness(CurrentBeamIndexB));
            }
          } else if (CurrentBeamIndexB == -1) {
            if (EditEveryBeamInDetail) {
              BeamsB.SetPlateThickness(BeamsA.GetPlateThickness(CurrentBeamIndexA));
            }
          } else {
            if (EditEveryBeamInDetail) {
              BeamsB.SetPlateThickness(BeamsA.GetPlateThickness(CurrentBeamIndexA));
            } else {
              BeamsB.SetPlateThickness(CurrentBeamIndexB, BeamsA.GetPlateThickness(CurrentBeamIndexA));
            }
          }
        }
        RaisePropertyChanged(() => EditBothSidesInDetail);
        RaisePropertyChanged(() => EditBSideEnabledInDetail);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumB);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessB);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumA);
        RaisePropertyChanged(() => CurrentBeamConnPlateThicknessA);
      }
    }

    /// <summary>
    /// Turning this on spreads the current beam's thickness over all beams of its own side. If only
    /// one side has a beam and both-sides editing is on, that value is also copied to the other
    /// side. With beams on both sides, each side keeps its own value.
    /// </summary>
    public bool EditEveryBeamInDetail {
      get { return editEveryBeamInDetail; }
      set {
        Set(() => EditEveryBeamInDetail, ref editEveryBeamInDetail, value);
        if (value) {
          if (CurrentBeamIndexA == -1) {
            BeamsB.SetPlateThickness(BeamsB.GetPlateThickness(CurrentBeamIndexB));
            if (EditBothSidesInDetail) {
              BeamsA.SetPlateThickness(BeamsB.GetPlateThickness(CurrentBeamIndexB));
            }
          } else if (CurrentBeamIndexB == -1) {
            BeamsA.SetPlateThickness(BeamsA.GetPlateThickness(CurrentBeamIndexA));
            if (EditBothSidesInDetail) {
              BeamsB.SetPlateThickness(BeamsA.GetPlateThickness(CurrentBeamIndexA));
            }
          } else {
            BeamsA.SetPlateThickness(BeamsA.GetPlateThickness(CurrentBeamIndexA));
            BeamsB.SetPlateThickness(BeamsB.GetPlateThickness(CurrentBeamIndexB));
          }
          RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumB);
          RaisePropertyChanged(() => CurrentBeamConnPlateThicknessB);
          RaisePropertyChanged(() => CurrentBeamConnPlateThicknessEnumA);
          RaisePropertyChanged(() => CurrentBeamConnPlateThicknessA);
        }
      }
    }

    public bool BothConnected {
      get {
        return (IsBeamConnectedA == IsBeamConnected.BeamConnected &&
          IsBeamConnectedB == IsBeamConnected.BeamConnected);
      }
    }

    /// <summary>
    /// Side B is editable unless both beams are present and both-sides editing is on, because then
    /// side B follows every edit made to side A.
    /// </summary>
    public bool EditBSideEnabledInDetail {
      get { return BothConnected ? !EditBothSidesInDetail : true; }
    }

    /// <summary>
    /// Enabling symmetry while the sides differ asks the user first. On Yes, side A is copied to
    /// side B and the walls are rebuilt before the flag is stored, so UpdateWall still sees the old
    /// flag value and takes side B's walls from slots 2 and 3. On No the flag keeps its old value.
    /// Disabling symmetry, or enabling it when the sides are already equal, just stores the value.
    /// </summary>
    public bool EditBothSidesOfStructure {
      get { return editBothSidesOfStructure; }
      set {
        if (value == true && !this.BeamsA.Equals(this.BeamsB)) {
          MessageBoxResult result = Pelvilor.Common.MessageBox.Show(Pelvilor.Resources.Properties.Resources.MakeStructureSymetricalWarning,
            String.Empty, MessageBoxButton.YesNo);

          if (result == MessageBoxResult.Yes) {
            CopySideAToSideB();
            this.UpdateWall();
            Set(() => EditBothSidesOfStructure, ref editBothSidesOfStructure, value);
          }
        } else {
          Set(() => EditBothSidesOfStructure, ref editBothSidesOfStructure, value);
        }

      }
    }

    public bool EditBothSidesEnabled {
      get { return (FloorStructureType == FloorStructureTypeEnum.Independent && FloorStructureView == FloorStructureViewEnum.Whole); }
    }

    private ProfileChars ProfileGirderStructure {
      get {
        if (this.ProfileGirderStructureName == null) {
          return null;
        }
        return ProfilesExtensions.GetProfileChars(this.ProfileGirderStructureName, this.CountryCode);
      }
    }

    /// <summary>
    /// Falls back to a fixed default section name when ProfileName is null. SHS and SHS_CVUT share
    /// the SHS table, and any other column type returns null.
    /// </summary>
    private ProfileChars ProfilePillow {
      get {
        switch (CrossSectionTypeOfColumn) {
          case CrossSectionTypeOfColumn.IPE:
            return ProfilesI.GetInstance(CountryCode)[ProfileName ?? "IPE300"];
          case CrossSectionTypeOfColumn.HEA:
            return ProfilesI.GetInstance(CountryCode)[ProfileName ?? "HEA300"];
          case CrossSectionTypeOfColumn.SHS:
          case CrossSectionTypeOfColumn.SHS_CVUT:
            return ProfilesSHS.GetInstance(CountryCode)[ProfileName ?? "SHS100/100/5.0"];
          default:
            return null;
        }
      }
    }

    public ICommand ApplyCommand { get; }

    /// <summary>
    /// The indices are assigned before the view switch. The view setter clears them only for other
    /// views, so the detail drawing sees the indices passed here.
    /// </summary>
    public void DisplayBeamConnDetail(int beamA, int beamB, int connection) {
      CurrentBeamIndexA = beamA;
      CurrentBeamIndexB = beamB;
      CurrentConnectionIndex = connection;
      FloorStructureView = FloorStructureViewEnum.DetailBeamsConnection;
    }

    /// <summary>
    /// Connection 1 is below the joint-load offset of 2, so all four load properties read 0 in this
    /// view.
    /// </summary>
    public void DisplayGirderConnDetail() {
      CurrentConnectionIndex = 1;
      FloorStructureView = FloorStructureViewEnum.DetailGirderConnection;
    }

    /// <summary>
    /// A new scene is built on every call. Any view other than Whole or DetailBeamsConnection falls
    /// through to the girder-connection detail.
    /// </summary>
    public void DrawSceneFloorStructure() {
      Scene2D scene = new Scene2D(null);
      if (FloorStructureView == FloorStructureViewEnum.Whole) {
        DrawWholeFloorStructure(scene);
      } else if (floorStructureView == FloorStructureViewEnum.DetailBeamsConnection) {
        DrawDetailBeamConnection(scene, CurrentBeamIndexA, CurrentBeamIndexB);
      } else {
        DrawDetailGirderConnection(scene);
      }
      MainScene = scene;
    }

    public bool LateralBucklingLengthAVisible {
      get { return BeamAStabRest == StabilityRestriction.LateralBuckling; }
    }

    public bool LateralBucklingLengthBVisible {
      // Side B's buckling length is shown only for independent structures; side A's has no such
      // condition.
      get { return BeamBStabRest == StabilityRestriction.LateralBuckling && FloorStructureType == FloorStructureTypeEnum.Independent; }
    }

    public bool LateralBucklingLengthVisible {
      get {
        return (LateralBucklingLengthAVisible || LateralBucklingLengthBVisible);
      }
    }

    /// <summary>
    /// The girder height is taken from the column profile's first value. Beams are offset by twice
    /// the girder connection plate thickness only for shear-bearing girders; otherwise the offset
    /// is 0.
    /// </summary>
    private void DrawWholeFloorStructure(Scene2D scene) {
      var girderHeight = ProfilePillow.Values[0];
      this.DrawGirder(scene, 0, -girderHeight / 2, girderHeight / 2, 0, System.Windows.Media.Brushes.WhiteSmoke);
      double connPlateThickness = 0;
      if (GirderType is GirderTypeEnum.ShearBearing) {
        connPlateThickness = GirderConnPlateThickness;
      }
      DrawBeams(scene, 0, 2 * connPlateThickness, FloorStructureType, Brushes.WhiteSmoke);
    }

  }
}
