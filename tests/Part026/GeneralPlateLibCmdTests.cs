using System;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.GeometricItems;
using SyneLin.WsLib;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class GeneralPlateLibCmdTests
    {
        private static (GeneralPlateLibCmd Cmd, LibItemData Data, SelfConnectionEditorContextProvider Context) Command()
        {
            var (model, _, _) = GeneralWeldLibCmdTests.Connection();
            var context = new SelfConnectionEditorContextProvider(new ConnectionDataContract(), model);
            var cmd = new GeneralPlateLibCmd(context);
            var def = new LibItemDefine();
            cmd.CreateMyDefine(def);
            return (cmd, def.InitData, context);
        }

        [Fact]
        public void PolygonPlate_KeepsItsOutlineAsAPath_AndAJointPlateNeedsAThickness()
        {
            var (cmd, libData, context) = Command();
            var outline = new Polyline { Segments = { Segment.StartPoint(0, 0), Segment.LineSegment(0.3, 0), Segment.ArcSegment(0.15, 0, 1, 0, 0) } };

            cmd.FromCM(libData, new GeneralPlateData { Shape = PlateShapeCode.Polygon, CustomGeometry = new Region { Outline = outline }, LocRelatedTo = PlateRelatedTo.ToJoint, Thickness = 0 }, context);

            string path = libData.ReadObject<RegionDataCmdProp>((int)GeneralPlateLibCmd.myID.PolygonData).Shape;
            Assert.Equal("M 0 0 L 0.3 0 A 0.15 0.15 0 0 1 0 0 Z", path);
            Assert.Equal(new double[] { 0.15, 0, 1, 0, 0 }, PolylineHelper.RegionFromString(path).Outline.Segments[2].Parameters);
            var ret = new ValidateResult();
            Assert.False(cmd.MyValidate(false, libData, context, ret));
            Assert.NotNull(ret.Message);
        }

        [Fact]
        public void PlateOnItsOwnSystem_NeedsTwelveNumbers_AndAnOldColumnPlateBecomesAJointPlate()
        {
            var (cmd, libData, context) = Command();
            libData.WriteEnum((int)GeneralPlateLibCmd.myID.LocRelatedTo, PlateRelatedTo.AlignedToLcs);
            libData.WriteString((int)GeneralPlateLibCmd.myID.CoordSysData, "1 2 3 0 1 0");
            var ret = new ValidateResult();
            Assert.False(cmd.MyValidate(false, libData, context, ret));

            // The origin and the axes (x along global y, y against global x) turned into the joint's offsets and a quarter turn about z.
            libData.WriteString((int)GeneralPlateLibCmd.myID.CoordSysData, "1 2 3 0 1 0 -1 0 0 0 0 1");
            GeneralPlateLibTranformations.TransformToJoint(libData);
            Assert.Equal(PlateRelatedTo.ToJoint, libData.ReadEnum<PlateRelatedTo>((int)GeneralPlateLibCmd.myID.LocRelatedTo));
            Assert.Equal(2.0, libData.ReadDouble((int)GeneralPlateLibCmd.myID.LocJointY));
            Assert.Equal(1.0, Math.Abs(Math.Sin(libData.ReadDouble((int)GeneralPlateLibCmd.myID.LocJointRz))), 9);
            Assert.Equal(0.0, libData.ReadDouble((int)GeneralPlateLibCmd.myID.LocJointRx), 9);
        }

        [Fact]
        public void PlainPlateCommand_KeepsItsOwnKeys_WhenAShiftedOneIsMadeAfterIt()
        {
            var (cmd, libData, context) = Command();
            // A plate-shaped negative volume holds a general plate command shifted by 10000.
            new NegativeVolumeLibCmd(context, NvolType.GeneralPlate);

            cmd.FromCM(libData, new GeneralPlateData { Shape = PlateShapeCode.Rectangle, ShapeParam1 = 0.1, Thickness = 0.02,
                LocRelatedTo = PlateRelatedTo.AlignedToLcs, CoordSystem = { 1, 2, 3, 1, 0, 0, 0, 1, 0, 0, 0, 1 } }, context);

            Assert.Equal(0.1, libData.ReadDouble((int)GeneralPlateLibCmd.myID.ShapeRectB1));
            Assert.Equal(new double[] { 1, 2, 3, 1, 0, 0, 0, 1, 0, 0, 0, 1 }, GeneralPlateLibCmd.GetPlateLcs(libData));
        }
    }
}
