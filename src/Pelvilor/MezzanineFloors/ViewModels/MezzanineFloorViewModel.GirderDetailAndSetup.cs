/*
 * Draws a dimensioned detail of the girder-to-column bolted connection into a Scene2D, fills the
 * view model with country-dependent defaults, and configures the beam collections when the module
 * opens. The drawing reads column section sizes through GetProfileDim and nut positions from
 * connection properties such as NumOfGirderConnNuts, NumOfConnBoltsColumns and
 * DimBetweenGirderConnNuts. Two of its dimensions are bound two-way back to this view model, so
 * editing them on the drawing changes those properties. InitializeViewModel assigns defaults while
 * IsInitializingValues is true, then sets _initializedVM and builds combinations before InitBeams
 * and DrawScene run. OnOpened later pushes girder length, spacing limits and defaults into BeamsA
 * and BeamsB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Scene;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Spreadsheet;
using System.Windows.Controls;
using Pelvilor.Resources;

using static Pelvilor.DataModel.MezzanineFloors.MezzanineFloorsData;
using CheckedCond = Pelvilor.DataModel.CheckedCond;
using MyToolkit.Messaging;
using Pelvilor.MezzanineFloors.Project;

namespace Pelvilor.MezzanineFloors.ViewModels
{
public partial class MezzanineFloorViewModel : ModuleViewModel<MezzanineFloorsData>
{
    /// <summary>
    /// The column section is drawn left of x = 0, from -profileDim2 to 0. The connection gap runs
    /// from 0 to BetweenPillarAndGirder, and the girder side view starts after it. In y, the girder
    /// spans 0 to its height h, and the column is drawn centred on the girder's mid-height.
    /// </summary>
    private void DrawDetailGirderConnection(Scene2D scene)
    {
        // Zero starting values matter because GetProfileDim leaves all three untouched for column
        // types it does not handle.
        double profileDim1 = 0;
        double profileDim2 = 0;
        double profilePlate = 0;
        GetProfileDim(ref profileDim1, ref profileDim2, ref profilePlate);

        // WPF dash lengths are multiples of the pen thickness, so { 5 } with offset 0 gives dashes
        // and gaps each five thicknesses long.
        Pen penDash = new Pen(Brushes.Black, Scene2D.DefaultPen.Thickness);
        penDash.DashStyle = new DashStyle(new List<double>() { 5 }, 0);

        double profileGirderStructureHeight = ProfileGirderStructure[ProfileChar.h];
        double connPlateHeight = GetConnPlateHeight(ProfileGirderStructure);

        // The connection plate is centred on the girder height. For example, a girder 0.3 high
        // with a plate 0.2 high gives a 0.05 offset above and below.
        double distHoles = (profileGirderStructureHeight - connPlateHeight) / 2;
        // This is the inset of the outer nuts from the plate edges. For example, a plate 0.2 high
        // with 0.12 between nuts puts each outer nut 0.04 from an edge.
        double distNut = (connPlateHeight - GetConnPlateDistBetweenNuts(ProfileGirderStructure)) / 2;

        // This is a one-time, read-only label binding, used for every dimension whose value is
        // derived rather than edited.
        BindingBase dimBinding4 = new Binding { Converter = UnitConverters.PLConverter, Mode = BindingMode.OneTime };

        double distB = DefaultSs;
        // The column is drawn taller than the girder by distB at the top and at the bottom.
        double h = profileGirderStructureHeight + 2 * distB;
        // Because distBA = 0.5 - BetweenPillarAndGirder, the drawn girder always ends at x = 0.5,
        // whatever the gap.
        double distBA = 0.5 - BetweenPillarAndGirder;

        double t = StrutHolderThickness;

        // This is the offset of the vertical dimension lines from the geometry they measure.
        double x = 0.06;

        // The filled column body has a transparent outline; its edges are drawn as separate lines
        // below.
        scene.AddRectangle(new System.Windows.Rect(new System.Windows.Point(-profileDim2, profileGirderStructureHeight / 2 - h / 2), new System.Windows.Size(profileDim2, h)), new Pen(Brushes.Transparent, 0), MainColor);
        scene.AddLine(new Point(-profileDim2, profileGirderStructureHeight / 2 - h / 2), new Point(-profileDim2, profileGirderStructureHeight / 2 + h / 2), Scene2D.DefaultPen);

        // For hollow SHS and RHS columns, the inner wall lines are dashed as hidden edges. For IPE
        // and HEA they stay solid.
        Pen penBolt = Scene2D.DefaultPen;
        if (CrossSectionTypeOfColumn == CrossSectionTypeOfColumn.SHS || CrossSectionTypeOfColumn == CrossSectionTypeOfColumn.RHS)
        {
            penBolt = penDash;
        }

        // The outer edge at x = 0 is drawn, then inner lines inset by profilePlate from both outer
        // edges.
        scene.AddLine(new Point(0, profileGirderStructureHeight / 2 - h / 2), new Point(0, profileGirderStructureHeight / 2 + h / 2), Scene2D.DefaultPen);
        scene.AddLine(new Point(-profileDim2 + profilePlate, profileGirderStructureHeight / 2 - h / 2), new Point(-profileDim2 + profilePlate, profileGirderStructureHeight / 2 + h / 2), penBolt);
        scene.AddLine(new Point(-profilePlate, profileGirderStructureHeight / 2 - h / 2), new Point(-profilePlate, profileGirderStructureHeight / 2 + h / 2), penBolt);

        // Strut holder
        scene.AddRectangle(new System.Windows.Rect(new System.Windows.Point(-profileDim2 - 0.01, profileGirderStructureHeight / 2 - h / 2), new System.Windows.Size(profileDim2 + StrutHolderThickness, h * StrutHolderDiameter)), new Pen(Brushes.Transparent, 0), WhiteTransVerGrad);
        // Gradient bands of height h * StrutHolderDiameter are placed at the bottom and at the top
        // of the column.
        scene.AddRectangle(new System.Windows.Rect(new System.Windows.Point(-profileDim2 - 0.01, profileGirderStructureHeight / 2 + h / 2 - h * StrutHolderDiameter), new System.Windows.Size(profileDim2 + StrutHolderThickness, h * StrutHolderDiameter)), new Pen(Brushes.Transparent, 0), TransWhitepVerGrad);

        // Girder Conn Plate
        if (GirderType == GirderTypeEnum.Doubled)
        {
            // The Doubled branch differs from the single branch only in drawing the girder's back
            // view instead of its front view.
            DrawProfileFrontBack(scene, BetweenPillarAndGirder, 0, distBA, ProfileGirderStructureName, ProfileOrientation.Right, ProfileView.Back, Brushes.WhiteSmoke, true, null, null);
            // The solid plate fills the gap; the dashed outline continues to GirderConnPlateLength
            // to show the part of the plate hidden behind the girder.
            scene.AddRectangle(new System.Windows.Rect(new System.Windows.Point(0, distHoles), new System.Windows.Size(BetweenPillarAndGirder, connPlateHeight)), Scene2D.DefaultPen, MainColor);
            scene.AddLine(new Point(0, distHoles), new Point(GirderConnPlateLength, distHoles), penDash);
            scene.AddLine(new Point(0, profileGirderStructureHeight - distHoles), new Point(GirderConnPlateLength, profileGirderStructureHeight - distHoles), penDash);
            scene.AddLine(new Point(GirderConnPlateLength, distHoles), new Point(GirderConnPlateLength, profileGirderStructureHeight - distHoles), penDash);
            // SHS columns get an extra rectangle a quarter of the column width wide, on the
            // column's far side.
            if (CrossSectionTypeOfColumn == CrossSectionTypeOfColumn.SHS)
            {
                scene.AddRectangle(new System.Windows.Rect(new System.Windows.Point(-profileDim2 - profileDim2 / 4, distHoles), new System.Windows.Size(profileDim2 / 4, connPlateHeight)), Scene2D.DefaultPen, MainColor);
            }
        }
        else
        {
            DrawProfileFrontBack(scene, BetweenPillarAndGirder, 0, distBA, ProfileGirderStructureName, ProfileOrientation.Right, ProfileView.Front, Brushes.WhiteSmoke, true, null, null);
            scene.AddRectangle(new System.Windows.Rect(new System.Windows.Point(0, distHoles), new System.Windows.Size(BetweenPillarAndGirder, connPlateHeight)), Scene2D.DefaultPen, MainColor);
            scene.AddLine(new Point(0, distHoles), new Point(GirderConnPlateLength, distHoles), penDash);
            scene.AddLine(new Point(0, profileGirderStructureHeight - distHoles), new Point(GirderConnPlateLength, profileGirderStructureHeight - distHoles), penDash);
            scene.AddLine(new Point(GirderConnPlateLength, distHoles), new Point(GirderConnPlateLength, profileGirderStructureHeight - distHoles), penDash);
            if (CrossSectionTypeOfColumn == CrossSectionTypeOfColumn.SHS)
            {
                scene.AddRectangle(new System.Windows.Rect(new System.Windows.Point(-profileDim2 - profileDim2 / 4, distHoles), new System.Windows.Size(profileDim2 / 4, connPlateHeight)), Scene2D.DefaultPen, MainColor);
            }
        }

        // distBH is the x position of the current nut column. lastX = -1 marks that no column has
        // been drawn yet, so a spacing dimension is added only from the second column onward.
        double distBH = BetweenPillarAndGirder + DistToFirstGirderConnPlateNut;
        double lastX = -1;
        // This two-way validated binding lets the user edit the nut column spacing directly on the
        // drawing.
        BindingBase dimBinding10 = new ValidationBinding(nameof(DimBetweenGirderConnNuts)) { Source = this, Mode = BindingMode.TwoWay, NotifyOnValidationError = true, ValidatesOnDataErrors = true, Converter = UnitConverters.PLConverter };
        // For example, with a gap of 0.01, a first nut at 0.02, spacing of 0.04 and two columns,
        // nuts are drawn at x = 0.03 and x = 0.07, with one dimension between them.
        for (int i = 0; i < NumOfConnBoltsColumns; i++)
        {
            DrawNutFront(scene, distBH, distHoles + distNut, Brushes.LightGray);
            // A third nut is placed only for the count 3, at the girder's mid-height.
            if (NumOfGirderConnNuts == 3)
            {
                DrawNutFront(scene, distBH, profileGirderStructureHeight / 2, Brushes.LightGray);
            }
            DrawNutFront(scene, distBH, profileGirderStructureHeight - distHoles - distNut, Brushes.LightGray);

            if (lastX != -1)
            {
                scene.AddDimension(new Point(lastX, profileGirderStructureHeight), new Point(distBH, profileGirderStructureHeight), distB + t, true, DimTextPosition.Left, dimBinding10, null, FontSizeDetail, Scene2D.DefaultPen, MainColor, null, DimEndings.External);
            }

            lastX = distBH;
            distBH += DimBetweenGirderConnNuts;
        }

        // The gap dimension is editable on the drawing and writes back to BetweenPillarAndGirder.
        BindingBase dimBinding2 = new ValidationBinding(nameof(BetweenPillarAndGirder)) { Source = this, Mode = BindingMode.TwoWay, Converter = UnitConverters.PLConverter };
        scene.AddDimension(new Point(0, 0), new Point(BetweenPillarAndGirder, 0), distB + t, true, DimTextPosition.Above, dimBinding2, null, FontSizeDetail, Scene2D.DefaultPen, MainColor, null, DimEndings.External);
        scene.AddDimension(new Point(BetweenPillarAndGirder, profileGirderStructureHeight), new Point(BetweenPillarAndGirder + DistToFirstGirderConnPlateNut, profileGirderStructureHeight), distB + t, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, MainColor, null, DimEndings.External);
        // The end distance after the last nut is labelled with distNut, the same value as the
        // vertical nut inset.
        scene.AddDimension(new Point(GirderConnPlateLength - distNut, profileGirderStructureHeight), new Point(GirderConnPlateLength, profileGirderStructureHeight), distB + t, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);
        // These vertical dimensions at the plate end form a chain: plate edge to outer nut, nut to
        // nut, and outer nut to the other plate edge.
        scene.AddDimension(new Point(GirderConnPlateLength, distHoles), new Point(GirderConnPlateLength, distHoles + distNut), x, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);
        // With three nuts, the span between the outer nuts is split at mid-height into two
        // dimensions.
        if (NumOfGirderConnNuts == 3)
        {
            scene.AddDimension(new Point(GirderConnPlateLength - distNut, distHoles + distNut), new Point(GirderConnPlateLength - distNut, profileGirderStructureHeight / 2), distNut + x, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);
            scene.AddDimension(new Point(GirderConnPlateLength - distNut, profileGirderStructureHeight / 2), new Point(GirderConnPlateLength - distNut, profileGirderStructureHeight - distHoles - distNut), distNut + x, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);
        }
        else
        {
            scene.AddDimension(new Point(GirderConnPlateLength - distNut, distHoles + distNut), new Point(GirderConnPlateLength - distNut, profileGirderStructureHeight - distHoles - distNut), distNut + x, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);
        }

        scene.AddDimension(new Point(GirderConnPlateLength, profileGirderStructureHeight - distHoles - distNut), new Point(GirderConnPlateLength, profileGirderStructureHeight - distHoles), x, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);

        // f always equals 0.5, the end of the drawn girder. The chain there gives the bottom
        // offset, the top offset and, one step further out, the full girder height.
        double f = BetweenPillarAndGirder + distBA;
        scene.AddDimension(new Point(f, 0), new Point(f, distHoles), x, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);
        scene.AddDimension(new Point(f, profileGirderStructureHeight - distHoles), new Point(f, profileGirderStructureHeight), x, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);
        scene.AddDimension(new Point(f + x, 0), new Point(f + x, profileGirderStructureHeight), x, true, DimTextPosition.Left, dimBinding4, null, FontSizeDetail, Scene2D.DefaultPen, null, null, DimEndings.External);

        string prefix = string.Empty;
        // The "2x " prefix is added for the Single girder type, not for Doubled.
        if (GirderType == GirderTypeEnum.Single)
        {
            prefix = "2x ";
        }

        scene.AddText(prefix + ProfileGirderStructureName, new Point(BetweenPillarAndGirder + distBA / 2, -0.01), 12,
            Brushes.Black, Brushes.Transparent, null, Alignment.TopCenter);

        // "HEA300" appears only when ProfileName returns null. Its getter returns "" for unhandled
        // column types, so that case shows an empty label instead.
        scene.AddText(ProfileName ?? "HEA300", new Point(-profileDim2 / 2, profileGirderStructureHeight / 2), 12,
            Brushes.Black, Brushes.Transparent, null, Alignment.MiddleCenter);
    }

    /// <summary>
    /// For IPE and HEA, the dimensions come from Values[1] and Values[0] and the wall from
    /// Values[4]. For SHS and RHS, Values[0] serves as both dimensions and Values[1] as the wall.
    /// Any other type leaves the ref arguments unchanged.
    /// </summary>
    private void GetProfileDim(ref double profileDim1, ref double profileDim2, ref double profilePlate)
    {
        switch (CrossSectionTypeOfColumn)
        {
            case CrossSectionTypeOfColumn.IPE:
            case CrossSectionTypeOfColumn.HEA:
                profileDim1 = ProfilePillow.Values[1];
                profileDim2 = ProfilePillow.Values[0];
                profilePlate = ProfilePillow.Values[4];
                return;
            case CrossSectionTypeOfColumn.SHS:
            case CrossSectionTypeOfColumn.RHS:
                profileDim1 = ProfilePillow.Values[0];
                profileDim2 = ProfilePillow.Values[0];
                profilePlate = ProfilePillow.Values[1];
                return;
        }
    }

    /// <summary>
    /// Sets every property to its default for the given country and finishes by building beams and
    /// drawing the scene.
    /// </summary>
    public override void InitializeViewModel(CountryCode countryCode)
      {
          Version = 9;
          CountryCode = countryCode;

          IsInitializingValues = true;

          // Load the proper profiles
          string failMessage = Common.ProfilesHelper.InitializeProfiles(ProfilesM.GetInstance(countryCode), ProfileType.M, false);
          // Profile load failures are reported as information boxes, and initialization goes on
          // either way.
          string failMessageCp = Common.ProfilesHelper.InitializeProfiles(ProfilesCp.GetInstance(countryCode), ProfileType.Cp, true);
          if (!string.IsNullOrEmpty(failMessage))
          {
              Common.MessageBox.Show(failMessage, "M profiles", MessageBoxButton.OK, MessageBoxImage.Information);
          }

          if (!string.IsNullOrEmpty(failMessageCp))
          {
              Common.MessageBox.Show(failMessageCp, "C+ profiles", MessageBoxButton.OK, MessageBoxImage.Information);
          }

          // The Talvedex flag comes only from a "talvedex" command-line argument.
          Talvedex = CommandLineArgs.Contains("talvedex");
          Ss = DefaultSs;
          ConnMeshMaxSize = DefaultSs;
          ConnWithNotchMeshMaxSize = StrutHolderThickness;
          UseSimpleMy = false;
          // In this branch, the first key starting with "232" or "302" is used. If none matches,
          // the first available key is used; First throws if the collections are empty.
          if (ProfilesHelper.IsMyDain(out _))
          {
              ProfileBeamName = ProfilesM.GetInstance(countryCode).Keys.FirstOrDefault(p => p.StartsWith("232")) ?? ProfilesM.GetInstance(countryCode).Keys.First();
              ProfileGirderStructureName = ProfilesCp.GetInstance(countryCode).Keys.FirstOrDefault(p => p.StartsWith("302")) ?? ProfilesCp.GetInstance(countryCode).Keys.Concat(ProfilesM.GetInstance(countryCode).Keys).First();
          }
          else
          {
              ProfileBeamName = ProfilesM.GetInstance(countryCode).GetEqualOrClosestUp(DefaultBeamProfileNameString).Name;
              // SK and CZ use an M profile for the girder structure; other countries use a C+
              // profile, each the equal or next larger size.
              ProfileGirderStructureName = countryCode == CountryCode.SK || countryCode == CountryCode.CZ ? ProfilesM.GetInstance(countryCode).GetEqualOrClosestUp("302M27").Name : ProfilesCp.GetInstance(countryCode).GetEqualOrClosestUp("302C+25").Name;
          }

          BeamsA = new BeamCollection("A");
          BeamsB = new BeamCollection("B");

          // Both collections forward their maximum-distance-exceeded event, with its MaxDistance,
          // to the same handler.
          BeamsA.MaxDimensionDistanceExcededEvent += (sender, args) => MaxDimensionDistanceExceded(args.MaxDistance);
          BeamsB.MaxDimensionDistanceExcededEvent += (sender, args) => MaxDimensionDistanceExceded(args.MaxDistance);

          ProfileGirderBeamName = "IPE300";
          // The beam deflection limit is 350 for SK and 250 elsewhere.
          BeamDeflectionLimit = countryCode == CountryCode.SK ? 350 : 250;
          NormalForce = 0;
          StorageArea = true;
          FloorBeamLength = 5;
          FloorBeamCentres = 0.63;
          Gap = 0.005;
          LoadForcesEnabled = false;
          LoadForces = new List<LoadForce>();
          DistributedForces = new List<DistributedForce>();

          BeamConnPlateThickness = 0.004;
          BeamFinPlateWeldSize = 0.004;
          StructureFinPlateWeldSize = 0.004;

          // Load
          DeadLoad = 350;
          SuplementaryLoad = 150;
          LiveLoad = 5000;

          BeamStabRest = StabilityRestriction.Both;
          LateralBucklingLength = 2;

          BeamAStabRest = StabilityRestriction.Both;
          BeamBStabRest = StabilityRestriction.Both;

          GirderStabRest = StabilityRestriction.x;

          FloorBeamLengthA = 5;
          FloorBeamLengthB = 5;

          ProfileIPEName = "IPE300";
          ProfileHEName = "HEA300";
          ProfileSHSName = "SHS100/100/5.0";
          CrossSectionTypeOfColumn = CrossSectionTypeOfColumn.SHS;
          BeamDistToGirderA = 0.01;
          BeamDistToGirderB = 0.01;

          // For SK, beams and girder get 350. Elsewhere, beams get 250 and the girder gets 300.
          if (countryCode == CountryCode.SK)
          {
              BeamADeflectionLimit = BeamBDeflectionLimit = 350;
              GirderDeflectionLimit = 350;
          }
          else
          {
              BeamADeflectionLimit = BeamBDeflectionLimit = 250;
              GirderDeflectionLimit = 300;
          }

          GirderType = GirderTypeEnum.Single;
          FloorStructureType = FloorStructureTypeEnum.Normal;
          GirderLength = 3.4;
          GirderConnPlateThickness = 0.01;
          BetweenBeamInit = 0.6;
          ToFirstBeamInit = 0.5;
          NumberOfBeamsInit = 5;

          // The joint loads are sized from NumberOfBeamsInit, so this call must follow that
          // assignment.
          GirderJointLoads.Init(NumberOfBeamsInit, 0, 0, 0, int.MaxValue);

          DimBetweenGirderConnNuts = 0.04;
          NumOfGirderConnNuts = 2;
          NumOfConnBoltsColumns = 1;
          BetweenPillarAndGirder = 0.01;
          // The first nut's distance from the plate edge defaults to the washer outer diameter.
          DistToFirstGirderConnPlateNut = WasherOuterDiameter;
          EditBothSidesInDetail = true;
          EditEveryBeamInDetail = false;
          LoadingArea = LoadingArea.Area6to10p;

          FireResistanceData = FireResistanceViewModel.GetDefault(countryCode);

          CheckedConditionsBeam = CheckedCond.C1 | CheckedCond.C2 | CheckedCond.C3;
          CheckedConditionsGirder = CheckedCond.C1 | CheckedCond.C2 | CheckedCond.C3;
          Km = 1.04;
          KmTh = BoltShiftWithNotchX;
          Kcp = 1.09;
          KcpTh = 0.0018;

          GirderLoadPosition = 1;
          IsGirderLoadPositionWeb = false;

          FloorBeamLengthOffset = 0.07;

          // The flag is cleared before StiffForDefl and Walls are set, so those two assignments
          // run outside the initializing state.
          IsInitializingValues = false;

          StiffForDefl = StiffnessesType.qz;
          Walls = new List<bool>() { false, false, false, false };

          // after initialization
          _initializedVM = true;

          // Combinations are built from CountryCode after the view model is marked initialized.
          CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(CountryCode, CombinationStructure.Floor);

          // Errors are cleared so that none raised while assigning defaults remain before
          // InitBeams and DrawScene run.
          Errors.Clear();

          InitBeams();
          DrawScene();
      }

    /// <summary>
    /// Runs after the base open logic and applies the current girder length and spacing rules to
    /// both beam collections.
    /// </summary>
    protected override void OnOpened()
    {
        base.OnOpened();
        BeamsA.SetGrinderLength(GirderLength);
        BeamsB.SetGrinderLength(GirderLength);

        // For talvedexUser the spacing checks are relaxed to 0 and infinity, which in effect lifts
        // them.
        BeamsA.MinDistBetweenBeams = talvedexUser ? 0 : MinDistBetweenBeams;
        BeamsB.MinDistBetweenBeams = talvedexUser ? 0 : MinDistBetweenBeams;

        // The maximum spacing is 3 for a Single girder and 2 for Doubled, used both between beams
        // and from beam to edge.
        double distBetweenBeams = GirderType == GirderTypeEnum.Single ? 3 : 2;

        BeamsA.MaxDistBetweenBeams = talvedexUser ? double.PositiveInfinity : distBetweenBeams;
        BeamsB.MaxDistBetweenBeams = talvedexUser ? double.PositiveInfinity : distBetweenBeams;

        BeamsA.MinDistBetweenBeamsAndEdge = talvedexUser ? 0 : MinDistBetweenBeamsAndEdge;
        BeamsB.MinDistBetweenBeamsAndEdge = talvedexUser ? 0 : MinDistBetweenBeamsAndEdge;

        BeamsA.MaxDistBetweenBeamsAndEdge = talvedexUser ? double.PositiveInfinity : distBetweenBeams;
        BeamsB.MaxDistBetweenBeamsAndEdge = talvedexUser ? double.PositiveInfinity : distBetweenBeams;

        BeamsA.DfltPlateThickness = 0.005;
        BeamsB.DfltPlateThickness = 0.005;

        // The default beam profile is resolved for the current CountryCode as the equal or next
        // larger profile to DefaultBeamProfileNameString.
        string profileName = ProfilesM.GetInstance(CountryCode).GetEqualOrClosestUp(DefaultBeamProfileNameString).Name;
        BeamsA.DfltProfileName = profileName;
        BeamsB.DfltProfileName = profileName;

        BeamsA.LastNutOffset = LastNutOffset;
        BeamsB.LastNutOffset = LastNutOffset;

        // Any earlier error text is cleared whenever the module opens.
        ErrorText = String.Empty;
    }

    /// <summary>
    /// The new project item is tagged with the "MezzanineFloor" module and the Talvedex product
    /// category.
    /// </summary>
    protected override ProjectItemBase CreateProjectItem()
    {
        return new MezzFloorProjectItem()
        {
            Info = new ProjectInfo()
            {
                Module = "MezzanineFloor",
                Product = ProductCategory.Talvedex
            }
        };
    }

    protected override string Title
    {
        get
        {
            return Pelvilor.Resources.Properties.Resources.MezzanineFloors;
        }
    }

    protected override string Subtitle
    {
        get
        {
            // Modules other than floor beam and floor structure have no subtitle.
            switch (SelectedModule)
            {
                case DataModel.MezzanineFloorModule.FLOOR_BEAM:
                    return Pelvilor.Resources.Properties.Resources.FloorBeam;
                case DataModel.MezzanineFloorModule.FLOOR_STRUCTURE:
                    return Pelvilor.Resources.Properties.Resources.FloorStructure;
                default:
                    return null;
            }
        }
    }

    protected override string EventCategory
    {
        get
        {
            // Every module other than FLOOR_BEAM reports the structure category.
            switch (SelectedModule)
            {
                case DataModel.MezzanineFloorModule.FLOOR_BEAM:
                    return "Mezzanine beam";
                case DataModel.MezzanineFloorModule.FLOOR_STRUCTURE:
                default:
                    return "Mezzanine structure";
            }
        }
    }

    public int MainViewModelID
    {
        get
        {
            return mainViewModelID;
        }

        // The setter broadcasts this view model through the default messenger on every assignment,
        // even when the value is unchanged.
        set
        {
            mainViewModelID = value;
            Messenger.Default.Send(this);
        }
    }

    public bool Talvedex
    {
        get
        {
            return talvedex;
        }
        set
        {
            // Set is given the property name so that the change is notified under "Talvedex".
            Set("Talvedex", ref talvedex, value);
        }
    }

    /// <summary>
    /// Routes the column profile name to the stored name for the current cross-section type. SHS
    /// and RHS share ProfileSHSName.
    /// </summary>
    public string ProfileName
    {
        get
        {
            switch (CrossSectionTypeOfColumn)
            {
                case CrossSectionTypeOfColumn.IPE:
                    return ProfileIPEName;
                case CrossSectionTypeOfColumn.HEA:
                    return ProfileHEName;
                case CrossSectionTypeOfColumn.SHS:
                case CrossSectionTypeOfColumn.RHS:
                    return ProfileSHSName;
            }
            return "";
        }
        // For a type not listed, the setter stores nothing.
        set
        {
            switch (CrossSectionTypeOfColumn)
            {
                case CrossSectionTypeOfColumn.IPE:
                    ProfileIPEName = value;
                    break;
                case CrossSectionTypeOfColumn.HEA:
                    ProfileHEName = value;
                    break;
                case CrossSectionTypeOfColumn.SHS:
                case CrossSectionTypeOfColumn.RHS:
                    ProfileSHSName = value;
                    break;
                default:
                    break;
            }
        }
    }
}
}
