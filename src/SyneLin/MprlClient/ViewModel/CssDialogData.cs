/*
 * Holds the fixed catalog for a cross-section type picker: a list of tabs and a list of buttons,
 * where each button names its tab by a CssDialogTabs value and carries a shape Guid, a caption and
 * an image path. Both arrays are filled once, by static initialization, and are read directly with
 * no lookup helpers. Most ids and captions come from shape classes in PrideZa.CssData.Shapes, but
 * a few come from this class or from Resources, and the same shape can sit on more than one tab.
 */
using PrideZa.Translation;
using System;

namespace SyneLin.MprlClient.ViewModel
{
    /// <summary>
    /// Static field initializers run in textual order, so GeneralConcreteCss must stay declared
    /// above Buttons. If it were moved below, the general concrete button would capture the default
    /// Guid (all zeros) instead of the literal. The Resources members used for captions are read
    /// once, when the class is first initialized, and the arrays keep whatever values came back
    /// then.
    /// </summary>
    internal static class CssDialogData
    {
        /// <summary>
        /// Id for the general concrete cross-section button on the ConcreteAdvanced tab. It is
        /// defined here rather than taken from a shape class in PrideZa.CssData.Shapes, so
        /// nothing in the shape library carries this value. Code that matches a picked id against
        /// the shape classes must treat this Guid separately. Changing the literal changes the id
        /// every consumer of this button receives.
        /// </summary>
        public static readonly Guid GeneralConcreteCss = new Guid("{7CD10851-28B7-4212-887F-B0E2D23BA13D}");

        /// <summary>
        /// Eight tabs, each listing a CssDialogTabs value once, with a caption from Resources and a
        /// string key that follows a camelCase name ending in "Tab". Every tab listed here has at
        /// least one entry in Buttons; the smallest is Timber, which has one. Filtering Buttons by
        /// any of these tab values therefore returns at least one button. When a tab is added or
        /// removed, update Buttons to match, since the two arrays are linked only by the
        /// CssDialogTabs value.
        /// </summary>
        public static readonly CssDialogTab[] Tabs = [
            new(CssDialogTabs.ConcreteBasic, Resources.CssTypeNavigator_basic, "concreteBasicTab"),
            new(CssDialogTabs.ConcreteAdvanced, Resources.CssTypeNavigator_advanced, "concreteAdvancedTab"),
            new(CssDialogTabs.SteelRolled, Resources.CssTypeNavigator_rolled, "steelRolledTab"),
            new(CssDialogTabs.SteelWeldedComposed, Resources.CssTypeNavigator_rolled_c, "steelWeldedComposedTab"),
            new(CssDialogTabs.ColdFormed, Resources.CssTypeNavigator_coldformed, "coldFormedTab"),
            new(CssDialogTabs.Composite, Resources.CssTypeNavigator_composite, "compositeTab"),
            new(CssDialogTabs.DRD, Resources.CssTypeNavigator_drdCss, "drdTab"),
            new(CssDialogTabs.Timber, Resources.CssTypeNavigator_timber, "timberTab"),
        ];

        /// <summary>
        /// Entries are grouped by tab in the same order as Tabs, and each group's order is the
        /// sequence its buttons are listed in. Ids are not unique across the array. For example,
        /// ShapeConcreteRectangle.Id appears under both ConcreteBasic and DRD, and the IHaunched
        /// through T2 shapes appear under both ConcreteAdvanced and DRD, so a search by id alone
        /// matches two entries. Use the tab together with the id to pick out one button. Image
        /// paths are reused as well: "Geom/REC.png" serves ConcreteBasic, DRD and Timber. Only two
        /// captions come from Resources instead of a shape TypeName: the general concrete button
        /// and the timber rectangle.
        /// </summary>
        public static readonly CssDialogButton[] Buttons = [
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteRectangle.Id, PrideZa.CssData.Shapes.ShapeConcreteRectangle.TypeName, "Geom/REC.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteO.Id, PrideZa.CssData.Shapes.ShapeConcreteO.TypeName, "Geom/CIRC.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteI.Id, PrideZa.CssData.Shapes.ShapeConcreteI.TypeName, "Geom/ISHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteT.Id, PrideZa.CssData.Shapes.ShapeConcreteT.TypeName, "Geom/TSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteTInverted.Id, PrideZa.CssData.Shapes.ShapeConcreteTInverted.TypeName, "Geom/TSHAPE-.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteL.Id, PrideZa.CssData.Shapes.ShapeConcreteL.TypeName, "Geom/LSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteLInverted.Id, PrideZa.CssData.Shapes.ShapeConcreteLInverted.TypeName, "Geom/LSHAPE-.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteS.Id, PrideZa.CssData.Shapes.ShapeConcreteS.TypeName, "Geom/SSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteZ.Id, PrideZa.CssData.Shapes.ShapeConcreteZ.TypeName, "Geom/ZSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteU.Id, PrideZa.CssData.Shapes.ShapeConcreteU.TypeName, "Geom/USHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteRectangleHollow.Id, PrideZa.CssData.Shapes.ShapeConcreteRectangleHollow.TypeName, "Geom/ROSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteOHollow.Id, PrideZa.CssData.Shapes.ShapeConcreteOHollow.TypeName, "Geom/OSHAPE.png"),
            new(CssDialogTabs.ConcreteBasic, PrideZa.CssData.Shapes.ShapeConcreteOval.Id, PrideZa.CssData.Shapes.ShapeConcreteOval.TypeName, "Geom/OVALSHAPE.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteIHaunched.Id, PrideZa.CssData.Shapes.ShapeConcreteIHaunched.TypeName, "Bridge/BeamShapeIgen.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteTChamfer1.Id, PrideZa.CssData.Shapes.ShapeConcreteTChamfer1.TypeName, "Bridge/BeamShapeTChamf1.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteTChamfer2.Id, PrideZa.CssData.Shapes.ShapeConcreteTChamfer2.TypeName, "Bridge/BeamShapeTChamf2.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteTrapezoid.Id, PrideZa.CssData.Shapes.ShapeConcreteTrapezoid.TypeName, "Bridge/BeamShapeTrapezoid.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteTrev1.Id, PrideZa.CssData.Shapes.ShapeConcreteTrev1.TypeName, "Bridge/BeamShapeTrev1.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteTrev2.Id, PrideZa.CssData.Shapes.ShapeConcreteTrev2.TypeName, "Bridge/BeamShapeTrev2.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteTT.Id, PrideZa.CssData.Shapes.ShapeConcreteTT.TypeName, "Bridge/BeamShapeTT.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteTT1.Id, PrideZa.CssData.Shapes.ShapeConcreteTT1.TypeName, "Bridge/BeamShapeTT1.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteT1.Id, PrideZa.CssData.Shapes.ShapeConcreteT1.TypeName, "Bridge/BeamShapeTtfh.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteT2.Id, PrideZa.CssData.Shapes.ShapeConcreteT2.TypeName, "Bridge/BeamShapeTwh.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteBox.Id, PrideZa.CssData.Shapes.ShapeConcreteBox.TypeName, "Composite/BeamShapeBoxWs.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteBox1.Id, PrideZa.CssData.Shapes.ShapeConcreteBox1.TypeName, "Composite/BeamShapeBox1Ws.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteRevU.Id, PrideZa.CssData.Shapes.ShapeConcreteRevU.TypeName, "Composite/BeamShapeRevUWs.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteIHaunchChamferAsym.Id, PrideZa.CssData.Shapes.ShapeConcreteIHaunchChamferAsym.TypeName, "Composite/BeamShapeIHaunchChamferAssymWs.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteRectOnTrapezoidSheet.Id, PrideZa.CssData.Shapes.ShapeConcreteRectOnTrapezoidSheet.TypeName, "Geom/SlabOnTrapezoidSheet.png"),
            new(CssDialogTabs.ConcreteAdvanced, PrideZa.CssData.Shapes.ShapeConcreteRectOnTrapezoidSheetNeg.Id, PrideZa.CssData.Shapes.ShapeConcreteRectOnTrapezoidSheetNeg.TypeName, "Geom/SlabOnTrapezoidSheetNeg.png"),
            new(CssDialogTabs.ConcreteAdvanced, GeneralConcreteCss, Resources.CssTypeNavigator_gcssC, "Gcss/Gcss_concrete.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelI.Id, PrideZa.CssData.Shapes.ShapeSteelI.TypeName, "Rolled/ISection.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelChannel.Id, PrideZa.CssData.Shapes.ShapeSteelChannel.TypeName, "Rolled/Channel.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelAngle.Id, PrideZa.CssData.Shapes.ShapeSteelAngle.TypeName, "Rolled/Angle.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelRectangularHollow.Id, PrideZa.CssData.Shapes.ShapeSteelRectangularHollow.TypeName, "Rolled/SquareHollow.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelCircularHollow.Id, PrideZa.CssData.Shapes.ShapeSteelCircularHollow.TypeName, "Rolled/CircularHollow.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelRectangle.Id, PrideZa.CssData.Shapes.ShapeSteelRectangle.TypeName, "Rolled/WideFlatPlate.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelTICut.Id, PrideZa.CssData.Shapes.ShapeSteelTICut.TypeName, "Rolled/TICut.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelT.Id, PrideZa.CssData.Shapes.ShapeSteelT.TypeName, "Rolled/RolledT.png"),
            new(CssDialogTabs.SteelRolled, PrideZa.CssData.Shapes.ShapeSteelRound.Id, PrideZa.CssData.Shapes.ShapeSteelRound.TypeName, "Rolled/STEELCIRCLE.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelPairI.Id, PrideZa.CssData.Shapes.ShapeSteelPairI.TypeName, "Pair/_2I.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelPairUo.Id, PrideZa.CssData.Shapes.ShapeSteelPairUo.TypeName, "Pair/_2Uo.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelPairUc.Id, PrideZa.CssData.Shapes.ShapeSteelPairUc.TypeName, "Pair/_2Uc.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelPairLt.Id, PrideZa.CssData.Shapes.ShapeSteelPairLt.TypeName, "Pair/_2Lt.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelPairLu.Id, PrideZa.CssData.Shapes.ShapeSteelPairLu.TypeName, "Pair/_2Lu.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelWeldedI.Id, PrideZa.CssData.Shapes.ShapeSteelWeldedI.TypeName, "Welded/Iw.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelWeldedIAsym.Id, PrideZa.CssData.Shapes.ShapeSteelWeldedIAsym.TypeName, "Welded/Iwn.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelWeldedT.Id, PrideZa.CssData.Shapes.ShapeSteelWeldedT.TypeName, "Welded/Tw.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelBoxFl.Id, PrideZa.CssData.Shapes.ShapeSteelBoxFl.TypeName, "Box/BoxFl.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelBoxWeb.Id, PrideZa.CssData.Shapes.ShapeSteelBoxWeb.TypeName, "Box/BoxWeb.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelBox2I.Id, PrideZa.CssData.Shapes.ShapeSteelBox2I.TypeName, "Box/Box2I.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelBox2U.Id, PrideZa.CssData.Shapes.ShapeSteelBox2U.TypeName, "Box/Box2U.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelBox2L.Id, PrideZa.CssData.Shapes.ShapeSteelBox2L.TypeName, "Box/Box2L.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelBox4L.Id, PrideZa.CssData.Shapes.ShapeSteelBox4L.TypeName, "Box/Box4L.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelBoxDelta.Id, PrideZa.CssData.Shapes.ShapeSteelBoxDelta.TypeName, "Box/BoxDelta.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelBoxTriangle.Id, PrideZa.CssData.Shapes.ShapeSteelBoxTriangle.TypeName, "Box/BoxTriangle.png"),
            new(CssDialogTabs.SteelWeldedComposed, PrideZa.CssData.Shapes.ShapeSteelGcss.Id, PrideZa.CssData.Shapes.ShapeSteelGcss.TypeName, "Gcss/Gcss_steel.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledOmega.Id, PrideZa.CssData.Shapes.ShapeThinWalledOmega.TypeName, "ColdFormed/CFOmega.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledC.Id, PrideZa.CssData.Shapes.ShapeThinWalledC.TypeName, "ColdFormed/CFC.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledCp.Id, PrideZa.CssData.Shapes.ShapeThinWalledCp.TypeName, "ColdFormed/CFCp.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledL.Id, PrideZa.CssData.Shapes.ShapeThinWalledL.TypeName, "ColdFormed/CFL.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledLgen.Id, PrideZa.CssData.Shapes.ShapeThinWalledLgen.TypeName, "ColdFormed/CFLgen.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledZ.Id, PrideZa.CssData.Shapes.ShapeThinWalledZ.TypeName, "ColdFormed/CFZ.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledRegPolygon.Id, PrideZa.CssData.Shapes.ShapeThinWalledRegPolygon.TypeName, "ColdFormed/CFRegPolygon.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledSigma.Id, PrideZa.CssData.Shapes.ShapeThinWalledSigma.TypeName, "ColdFormed/CFSigma.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledU.Id, PrideZa.CssData.Shapes.ShapeThinWalledU.TypeName, "ColdFormed/CFU.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledZed.Id, PrideZa.CssData.Shapes.ShapeThinWalledZed.TypeName, "ColdFormed/CFZed.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledRectangularHollow.Id, PrideZa.CssData.Shapes.ShapeThinWalledRectangularHollow.TypeName, "ColdFormed/CFRhs.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledCircularHollow.Id, PrideZa.CssData.Shapes.ShapeThinWalledCircularHollow.TypeName, "Rolled/CircularHollow2.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalled2Co.Id, PrideZa.CssData.Shapes.ShapeThinWalled2Co.TypeName, "ColdFormed/CF2Co.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalled2Cpo.Id, PrideZa.CssData.Shapes.ShapeThinWalled2Cpo.TypeName, "ColdFormed/CF2Cpo.png"),
            new(CssDialogTabs.ColdFormed, PrideZa.CssData.Shapes.ShapeThinWalledGeneral.Id, PrideZa.CssData.Shapes.ShapeThinWalledGeneral.TypeName, "ColdFormed/CFGeneral.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeBox.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeBox.TypeName, "Composite/CompositeBeamBoxWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeBox1.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeBox1.TypeName, "Composite/CompositeBeamBox1Ws.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeIgenT.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeIgenT.TypeName, "Composite/CompositeBeamIgenTWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositePlate.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositePlate.TypeName, "Composite/CompositeBeamPlateWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeChamf.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeChamf.TypeName, "Composite/CompositeBeamShapeChamfWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeChamfAssym.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeChamfAssym.TypeName, "Composite/CompositeBeamShapeChamfAssymWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeIgen.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeIgen.TypeName, "Composite/CompositeBeamShapeIgenWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeIT.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeIT.TypeName, "Composite/CompositeBeamShapeITWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeITAssym.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeITAssym.TypeName, "Composite/CompositeBeamShapeITAssymWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeTrapezoid.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeTrapezoid.TypeName, "Composite/CompositeBeamTrapezoidWs.png"),
            new(CssDialogTabs.Composite, PrideZa.CssData.Shapes.ShapeConcreteCompositeTresT.Id, PrideZa.CssData.Shapes.ShapeConcreteCompositeTresT.TypeName, "Composite/CompositeBeamTresTWs.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteRectangle.Id, PrideZa.CssData.Shapes.ShapeConcreteRectangle.TypeName, "Geom/REC.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteI.Id, PrideZa.CssData.Shapes.ShapeConcreteI.TypeName, "Geom/ISHAPE.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteT.Id, PrideZa.CssData.Shapes.ShapeConcreteT.TypeName, "Geom/TSHAPE.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteTInverted.Id, PrideZa.CssData.Shapes.ShapeConcreteTInverted.TypeName, "Geom/TSHAPE-.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteIHaunched.Id, PrideZa.CssData.Shapes.ShapeConcreteIHaunched.TypeName, "Bridge/BeamShapeIgen.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteTChamfer1.Id, PrideZa.CssData.Shapes.ShapeConcreteTChamfer1.TypeName, "Bridge/BeamShapeTChamf1.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteTChamfer2.Id, PrideZa.CssData.Shapes.ShapeConcreteTChamfer2.TypeName, "Bridge/BeamShapeTChamf2.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteTrapezoid.Id, PrideZa.CssData.Shapes.ShapeConcreteTrapezoid.TypeName, "Bridge/BeamShapeTrapezoid.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteTrev1.Id, PrideZa.CssData.Shapes.ShapeConcreteTrev1.TypeName, "Bridge/BeamShapeTrev1.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteTrev2.Id, PrideZa.CssData.Shapes.ShapeConcreteTrev2.TypeName, "Bridge/BeamShapeTrev2.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteT1.Id, PrideZa.CssData.Shapes.ShapeConcreteT1.TypeName, "Bridge/BeamShapeTtfh.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteT2.Id, PrideZa.CssData.Shapes.ShapeConcreteT2.TypeName, "Bridge/BeamShapeTwh.png"),
            new(CssDialogTabs.DRD, PrideZa.CssData.Shapes.ShapeConcreteIHaunchChamfer.Id, PrideZa.CssData.Shapes.ShapeConcreteIHaunchChamfer.TypeName, "Composite/BeamShapeIHaunchChamferWs.png"),
            new(CssDialogTabs.Timber, PrideZa.CssData.Shapes.ShapeTimberRectangle.Id, Resources.UserMprl_TimberRect, "Geom/REC.png"),
        ];
    }
}
