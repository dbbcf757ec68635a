/*
 * Turns a structural-model cross-section into the matching shape object from the CssData shape
 * library, and collects the materials the shape needs along the way. Convert is the entry point.
 * General sections are rebuilt component by component, and each component calls Convert again. Any
 * other section goes through a fixed chain of matchers: NoComponent, PairComponent,
 * WeldedComponent, BoxComponent, then SingleComponent. The first shape that is not null is
 * returned. The materials list is filled before the chain runs, and the welded and box matchers
 * then append weld materials to it. ConvertPolyline also serves as a public helper that rebuilds a
 * geometric-items polyline as a shapes Polyline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss;
using CI.DataModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.CrossSection.ThinWall;
using CI.StructModel.Libraries.Material;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using SyneLin.GeometricItems;
using ICrossSection = CI.StructModel.Libraries.CrossSection.ICrossSection;
using IRegion2D = CI.Geometry2D.IRegion2D;
using Region2D = CI.Geometry2D.Region2D;
using IMatConcrete = CI.StructModel.Libraries.Material.IMatConcrete;
using Polyline = PrideZa.CssData.Shapes.Polyline;
using Segment = PrideZa.CssData.Shapes.Segment;
using Point2D = PrideZa.CssData.Shapes.Point2D;
using LineSegment = PrideZa.CssData.Shapes.LineSegment;
using CircularArcSegment = PrideZa.CssData.Shapes.CircularArcSegment;
using Weld = PrideZa.CssData.Shapes.Weld;
using WeldType = PrideZa.CssData.Shapes.WeldType;
using PrideZa.CssData.Shapes;
using SyneLin.GcssModeler;
using static PrideZa.CssData.Shapes.GeneralCrossSectionShapeData;
using SyneLin.Connections.Data;
using PrideZa.Diagnostics;

namespace PrideZa.CssData.Conversion
{
    /// <summary>
    /// Stateless converter. Every method is static, and the only shared member is the logger field,
    /// so calls do not depend on each other's order.
    /// </summary>
    public static class SMToShapeConverter
    {
		/// <summary>
		/// Convert writes to this logger only when no matcher has produced a shape.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("crosssectiondata.smtoshapeconverter");	
        /// <summary>
        /// On return, materials always holds the section's own material first. WeldedComponent and
        /// BoxComponent then append one weld entry per weld slot, in the same order as the weld
        /// arguments of the shape they build. For a general section, the list holds one entry per
        /// component in key order.
        /// </summary>
        public static ICssShape Convert(ICrossSection crossSection, out List<(IMaterial, MaterialType)> materials)
        {
            ICssShape steelCssShape = null;	

            // General sections are handled before anything else. Their geometry comes from the
            // component attribute rather than the section's own Components, and they build their
            // materials list in their own way.
            if (crossSection.CrossSectionType == CrossSectionType.General || crossSection.CrossSectionType == CrossSectionType.GeneralCF)
				return GeneralCrossSection(crossSection, out materials);
			// A cold-formed section carries a single Material of its own, so its material type is
			// read from that rather than from a component.
			if (crossSection is AbstractCrossSectionCF cf)
            {
                materials = [(cf.Material, cf.Material.GetMaterialType())];
            }
			else
			{
                // Any other section uses the material of its first component. If there are no
                // components, FirstOrDefault gives null and mat is null.
                IMaterial mat = crossSection.Components.Items.FirstOrDefault()?.Material;
                materials = [(mat, mat.GetMaterialType())];
            }
			
			// The order of this chain matters. NoComponent matches cold-formed classes by type
			// alone and never reads Components. The pair, welded and box matchers also match by
			// class. SingleComponent comes last because it indexes Components.Items[0] and throws
			// when the geometry is unknown instead of returning null.
			steelCssShape = NoComponent(crossSection); if (steelCssShape != null) return steelCssShape;
			steelCssShape = PairComponent(crossSection); if (steelCssShape != null) return steelCssShape;
			// The welded and box matchers get the materials list so they can append weld materials
			// after the section material set above.
			steelCssShape = WeldedComponent(crossSection, materials); if (steelCssShape != null) return steelCssShape;
			steelCssShape = BoxComponent(crossSection, materials); if (steelCssShape != null) return steelCssShape;
			steelCssShape = SingleComponent(crossSection); if (steelCssShape != null) return steelCssShape;
			
			ideaLogger.LogInformation($"Convert failed for css {crossSection.Name} ");

			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Builds a general cross-section from the GcssComponentsAttribute on the section. The
		/// section must implement IMemberAttributes and carry that attribute; otherwise an
		/// ArgumentException names the section. Components are converted in ascending key order,
		/// stress points come from Fibres, and the characteristics are copied from CssCharact. All
		/// three go into one GeneralCrossSectionShapeData.
		/// </summary>
		private static ICssShape GeneralCrossSection(ICrossSection crossSection, out List<(IMaterial, MaterialType)> materials)
		{
			if (crossSection is not IMemberAttributes memberAttributes)
				throw new ArgumentException("CrossSection " + crossSection.Name + " is not IMemberAttributes, cannot convert to general cross section.");
			
			if (!memberAttributes.GetAttribute(out GcssComponentsAttribute gcssComponentsAttribute))
				throw new ArgumentException("CrossSection " + crossSection.Name + " does not have GcssComponentsAttribute, cannot convert to general cross section.");
			
			List<GeneralCrossSectionShapeData.Component> components = new List<GeneralCrossSectionShapeData.Component>();
            materials = new List<(IMaterial, MaterialType)>();
            // Ordering by key keeps the components list and the materials list in the same
            // sequence. For example, keys 3, 1, 2 are processed as 1, 2, 3, so index i of both
            // lists refers to the same component.
            foreach (var component in gcssComponentsAttribute.Components.OrderBy(x => x.Key).Select(x => x.Value))
            {
				// Each component is converted through the full Convert path, so a component can
				// itself be welded, paired or general.
				var component1 = ConvertComponent(component, out var materials1);
                components.Add(component1);
                // Only the first entry of each component's materials is kept. That entry is the
                // component's own material, so any weld materials a welded component appended are
                // not carried into the general list.
                materials.Add(materials1[0]);
            }

            // Cast requires every fibre to be a StressPointDataItem. An element of another type
            // makes the enumeration throw InvalidCastException when ToList runs.
            var stressPoints = gcssComponentsAttribute.Fibres.Cast<StressPointDataItem>().Select(ConvertStressPoint).ToList();

            var chars = ConvertCharacteristics(crossSection.CssCharact);

            return new ShapeSteelGcss(new GeneralCrossSectionShapeData(components, chars, stressPoints));
        }
        
        /// <summary>
        /// Converts a component's own cross-section through Convert and copies its placement data.
        /// PosY and PosZ become OffsetY and OffsetZ, Rx1 becomes Rotation, Rx2 becomes
        /// InsertionPointRotation, and RelatedCssComponentID becomes RelatedComponentID. The out
        /// materials list is the one Convert produced for that component.
        /// </summary>
        private static GeneralCrossSectionShapeData.Component ConvertComponent(ICssComponentDataItem component, out List<(IMaterial, MaterialType)> materials)
        {
            var shape = Convert(component.ComponentAsCss, out materials);
            var c = new GeneralCrossSectionShapeData.Component()
            {
                Id = component.Id,
                Name = component.Name,
                Shape = shape,
                InsertPointID = component.InsertPointID,
                OffsetY = component.PosY,
                OffsetZ = component.PosZ,
                Rotation = component.Rx1,
                InsertionPointRotation = component.Rx2,
                MirrorY = component.MirrorY,
                MirrorZ = component.MirrorZ,
                MeshSize = component.MeshSize,
                ZeroPointID = component.ZeroPointID,
                PrevComponentID = component.PrevComponentID,
                NextComponentID = component.NextComponentID,
				RelatedComponentID = component.RelatedCssComponentID,
				CustomMeshSize = component.CustomMeshSize
            };
            return c;
        }

        /// <summary>
        /// Copies one fibre into a StressPoint. The associated component id and insert point tie
        /// the point to a component, and PointType is stored as the enum's name string through
        /// ToString.
        /// </summary>
        private static StressPoint ConvertStressPoint(StressPointDataItem fibre) =>
            new()
            {
                Id = fibre.Id,
                CssPartId = fibre.AssociatedCssComponentId,
                CssPartInsertPoint = fibre.AssociatedCssComponentInsertPoint,
                OffsetY = fibre.PosY,
                OffsetZ = fibre.PosZ,
                PointType = fibre.PointType.ToString(),
                SectionAngle = fibre.SectionAngle,
                UserDefined = fibre.UserDefined,
                Index = fibre.Index,
            };

        /// <summary>
        /// Copies each cross-section characteristic one to one into GcssCharacteristics, with no
        /// unit change or recomputation.
        /// </summary>
        private static GcssCharacteristics ConvertCharacteristics(ICssCharacteristics chars) =>
            new()
            {
                A = chars.A,
                Av1 = chars.Av1,
                Av2 = chars.Av2,
                Sx = chars.Sx,
                Sy = chars.Sy,
                Ix = chars.Ix,
                Iy = chars.Iy,
                I1 = chars.I1,
                I2 = chars.I2,
                Alpha = chars.Alpha,
                It = chars.It,
                Ixy = chars.Ixy,
                Cgx = chars.Cgx,
                Cgy = chars.Cgy,
                PaintingSurface = chars.PaintingSurface,
                Wpl1 = chars.Wpl1,
                Wpl2 = chars.Wpl2,
            };
            

        private static ICssShape WeldedComponent(ICrossSection crossSection, List<(IMaterial, MaterialType)> materials)
		{
			#region WeldedI
			CrossSectionWeldedI crossSectionWeldedI = crossSection as CrossSectionWeldedI;
			if (crossSectionWeldedI != null)
			{
                // Indices 0 and 1 match the two GetWeld calls below, so the material entries line
                // up with the shape's weld arguments.
                materials.Add(GetWeldMaterial(crossSection, 0));
                materials.Add(GetWeldMaterial(crossSection, 1));
                return new ShapeSteelWeldedI(
					crossSectionWeldedI.FlangeWidth,
					crossSectionWeldedI.FlangeThickness,
					crossSectionWeldedI.WebHeight,
					crossSectionWeldedI.WebThickness,
					GetWeld(crossSectionWeldedI, 0),
					GetWeld(crossSectionWeldedI, 1)
				);
			}
			#endregion	

			#region WeldedIAsym
			CrossSectionWeldedIAsym crossSectionWeldedIAsym = crossSection as CrossSectionWeldedIAsym;
			if (crossSectionWeldedIAsym != null)
			{
                materials.Add(GetWeldMaterial(crossSection, 0));
                materials.Add(GetWeldMaterial(crossSection, 1));
                return new ShapeSteelWeldedIAsym
				(
					crossSectionWeldedIAsym.UpperFlangeWidth,
					crossSectionWeldedIAsym.UpperFlangeThickness,
					crossSectionWeldedIAsym.BottomFlangeWidth,
					crossSectionWeldedIAsym.BottomFlangeThickness,
					crossSectionWeldedIAsym.WebHeight,
					crossSectionWeldedIAsym.WebThickness,
					GetWeld(crossSectionWeldedIAsym, 0),
					GetWeld(crossSectionWeldedIAsym, 1)
				);
			}
			#endregion

			#region WeldedT
			CrossSectionWeldedT crossSectionWeldedT = crossSection as CrossSectionWeldedT;
			if (crossSectionWeldedT != null)
			{
                materials.Add(GetWeldMaterial(crossSection, 0));
                return new ShapeSteelWeldedT(
					crossSectionWeldedT.FlangeWidth,
					crossSectionWeldedT.FlangeThickness,
					crossSectionWeldedT.WebHeight,
					crossSectionWeldedT.WebThickness,
					crossSectionWeldedT.MirrorY,
					GetWeld(crossSectionWeldedT, 0)
				);
			}
			#endregion

			#region BoxTriangle
			CrossSectionBoxTriangle crossSectionBoxTriangle = crossSection as CrossSectionBoxTriangle;
			if (crossSectionBoxTriangle != null)
			{
                // Three weld entries, for indices 0, 1 and 2, matching the three weld arguments of
                // the triangular box.
                materials.Add(GetWeldMaterial(crossSection, 0));
                materials.Add(GetWeldMaterial(crossSection, 1));
                materials.Add(GetWeldMaterial(crossSection, 2));
                return new ShapeSteelBoxTriangle
				(
					crossSectionBoxTriangle.Height,
					crossSectionBoxTriangle.Width,
					crossSectionBoxTriangle.FlangeThickness,
					crossSectionBoxTriangle.WebThickness,
					crossSectionBoxTriangle.WebDistance,
					crossSectionBoxTriangle.MirrorY,
					GetWeld(crossSectionBoxTriangle, 0),
					GetWeld(crossSectionBoxTriangle, 1),
					GetWeld(crossSectionBoxTriangle, 2)
				);
			}
			#endregion

			return null;
		}

		/// <summary>
		/// Recognises double-profile sections by class. Only CrossSectionPart1 is converted,
		/// through SingleComponent. The pair shape is built from that one profile plus the spacing,
		/// and for the angle pairs also the leg orientation and mirror. No weld materials are
		/// added. It returns null when no pair class matches.
		/// </summary>
		private static ICssShape PairComponent(ICrossSection crossSection)
		{
			#region Pair2I
			CrossSection2I pair2I = crossSection as CrossSection2I;
			if (pair2I != null)
            { 
				// The cast assumes the part's geometry maps to ShapeSteelI. Any other shape from
				// SingleComponent makes the cast throw InvalidCastException; the channel and angle
				// pairs below cast in the same way.
				return new ShapeSteelPairI(
					(ShapeSteelI)SingleComponent(pair2I.CrossSectionPart1),
					pair2I.DistaceBetweenProfiles);
            }
			#endregion	
			#region Pair2Uo
			CrossSection2Uo pair2Uo = crossSection as CrossSection2Uo;
			if (pair2Uo != null)
            { 
				return new ShapeSteelPairUo(
					(ShapeSteelChannel)SingleComponent(pair2Uo.CrossSectionPart1),
					pair2Uo.DistaceBetweenProfiles);
            }
			#endregion	
			#region Pair2Uc
			CrossSection2Uc pair2Uc = crossSection as CrossSection2Uc;
			if (pair2Uc != null)
			{
				return new ShapeSteelPairUc(
					(ShapeSteelChannel)SingleComponent(pair2Uc.CrossSectionPart1),
					pair2Uc.DistaceBetweenProfiles);
			}
			#endregion
			#region Pair2Lt
			CrossSection2Lt pair2Lt = crossSection as CrossSection2Lt;
			if (pair2Lt != null)
            { 
				return new ShapeSteelPairLt(
					(ShapeSteelAngle)SingleComponent(pair2Lt.CrossSectionPart1),
					pair2Lt.DistaceBetweenProfiles,
					pair2Lt.ShortLegUp, 
					pair2Lt.MirrorY);
            }
			#endregion	
			#region Pair2Lu
			CrossSection2Lu pair2Lu = crossSection as CrossSection2Lu;
			if (pair2Lu != null) 
            { 
				return new ShapeSteelPairLu(
					(ShapeSteelAngle)SingleComponent(pair2Lu.CrossSectionPart1),
					pair2Lu.DistaceBetweenProfiles,
					pair2Lu.ShortLegUp, 
					pair2Lu.MirrorY);
            }
			#endregion
			return null;
		}

		/// <summary>
		/// Maps the geometry of the first component to a shape by testing its runtime type in
		/// sequence and returning at the first match. If one geometry class derives from another,
		/// the check written earlier wins. A geometry that matches none of the tests ends in
		/// NotImplementedException, whose message names the cross-section's type rather than the
		/// geometry's type.
		/// </summary>
		private static ICssShape SingleComponent(ICrossSection crossSection)
		{
			// Items[0] is read without a count check, so at least one component must exist.
			ICssComponent component = crossSection.Components.Items[0];

            #region Steel shapes
            // The angle's Rw goes to r2 and its ToeRadius goes to r1. The channel below maps Rw to
            // r2 and Rf to r1 in the same way.
            if (component.Geometry is CssSteelAngle cssSteelAngle)
				return new ShapeSteelAngle(
					width:       cssSteelAngle.Width,
					height:      cssSteelAngle.Depth,
					t:           cssSteelAngle.Thickness,
					r2:          cssSteelAngle.Rw,
					r1:          cssSteelAngle.ToeRadius,
					mirrorY: cssSteelAngle.MirrorY,
					mirrorZ: cssSteelAngle.MirrorZ
				);

			if (component.Geometry is CssSteelChannel cssSteelChannel)
				return new ShapeSteelChannel(
					height:          cssSteelChannel.Depth,
					width:           cssSteelChannel.Width,
					tw:              cssSteelChannel.Tw,
					tf:              cssSteelChannel.Tf,
					taperFlange:     cssSteelChannel.FlangeTaper,
					r2:              cssSteelChannel.Rw,
					r1:              cssSteelChannel.Rf,
					mirrorZ: cssSteelChannel.MirrorZ
				);
			
			// The geometry stores a radius, but the shape takes a diameter. For example, Radius
			// 0.05 gives diameter 0.1.
			if (component.Geometry is CssSteelCircularHollow cssSteelCircularHollow)
				return new ShapeSteelCircularHollow(
					diameter:  cssSteelCircularHollow.Radius * 2,
					tRounded: cssSteelCircularHollow.Thickness
				);
			
			// The section's Fabrication decides between a rolled and a thin-walled hollow
			// rectangle.
			if (component.Geometry is CssSteelRectangularHollow cssSteelRectangularHollow)
                return CreateSteelShapeRhsRolledOrCF(crossSection, cssSteelRectangularHollow);
			
			if (component.Geometry is CssSteelShapeIrec cssSteelShapeIrec)
				return new ShapeSteelI(
					width:        cssSteelShapeIrec.Width,
					height:       cssSteelShapeIrec.Height,
					tf:           cssSteelShapeIrec.FlangeThickness,
					tw:           cssSteelShapeIrec.WebThickness,
					taperFlange:  cssSteelShapeIrec.TapperF,
					innerRadius:  cssSteelShapeIrec.Arc,
					outerRadius:  cssSteelShapeIrec.R1
				);

			if (component.Geometry is CssSteelShapeTrec cssSteelShapeTrec)
				if (crossSection.CrossSectionType == CrossSectionType.T)
					return new ShapeSteelT(
						width:        cssSteelShapeTrec.Width,
						height:       cssSteelShapeTrec.Height,
						tf:           cssSteelShapeTrec.Tf,
						tw:           cssSteelShapeTrec.Tw,
						taperFlange:  cssSteelShapeTrec.Tapperf,
						innerRadius:  cssSteelShapeTrec.R,
						outerRadius:  cssSteelShapeTrec.R1,
						mirrorY:      cssSteelShapeTrec.MirrorY
					);
				else
					return CreateSteelShaperTrec(crossSection);

			if (component.Geometry is ShapeOval shapeOval)
				return new ShapeConcreteOval(
					width:      shapeOval.Width,
					height:     shapeOval.Height,
					discrArcAngle: shapeOval.ArcDiscrAngle
				);
			
			if (component.Geometry is Rectangle2DHollow rectangle2DHollow)
				return new ShapeConcreteRectangleHollow(
					width:   rectangle2DHollow.B,
					height:  rectangle2DHollow.H,
					tl:      rectangle2DHollow.Tl,
					tr:      rectangle2DHollow.Tr,
					tt:      rectangle2DHollow.Tt,
					tb:      rectangle2DHollow.Tb
				);
			
			// Plain rectangles are split by material in Rectangle2D, because the same geometry can
			// be timber, concrete or steel.
			if (component.Geometry is Rectangle2D _)
				return Rectangle2D(component);
			
			// A round bar becomes steel only when the component's material is IMatSteel, with web
			// buckling depth fixed at 0. Any other material, including none, gives the concrete
			// round.
			if (component.Geometry is ShapeO shapeO)
				return (component.Material is IMatSteel) ?
					new ShapeSteelRound(
						diameter:        shapeO.Diameter,
						webBucklingDepth: 0,
						discrArcAngle:    shapeO.ArcDiscrAngle)
					:
					new ShapeConcreteO(
						diameter:      shapeO.Diameter,
						discrArcAngle: shapeO.ArcDiscrAngle);
			
			if (component.Geometry is ShapeS shapeS)
				return new ShapeConcreteS(
					height:    shapeS.H,
					Bt:        shapeS.Bt,
					Bb:        shapeS.Bb,
					Bw:        shapeS.Bw,
					Tt:        shapeS.Tt,
					Tb:        shapeS.Tb
				);
			
			if (component.Geometry is ShapeZ shapeZ)
				return new ShapeConcreteZ(
					height:    shapeZ.H,
					Bt:        shapeZ.Bt,
					Bb:        shapeZ.Bb,
					Bw:        shapeZ.Bw,
					Tt:        shapeZ.Tt,
					Tb:        shapeZ.Tb
				);
			
			if (component.Geometry is ShapeI shapeI)
				return new ShapeConcreteI(
					height:    shapeI.H,
					Bh:        shapeI.Bh,
					Bs:        shapeI.Bs,
					Ts:        shapeI.Ts,
					Th:        shapeI.Th,
					Tw:        shapeI.Tw
				);
			
			if (component.Geometry is ShapeIBase shapeIBase)
				return new ShapeConcreteIHaunched(
					Bh:        shapeIBase.Bh,
					Bs:        shapeIBase.Bs,
					H:         shapeIBase.H,
					Th:        shapeIBase.Th,
					Ts:        shapeIBase.Ts,
					Tw:        shapeIBase.Tw,
					Tfh:       shapeIBase.Tfh,
					Bfh:       shapeIBase.Bfh
				);
			
			if (component.Geometry is ShapeT shapeT)
				return new ShapeConcreteT(
					width:          shapeT.Width,
					height:         shapeT.Height,
					topFlangeWidth: shapeT.TopFlangeWidth,
					wallWidth:      shapeT.WallWidth
				);
			
			if (component.Geometry is ShapeTrev shapeTrev)
				return new ShapeConcreteTInverted(
					width:          shapeTrev.Width,
					height:         shapeTrev.Height,
					topFlangeWidth: shapeTrev.TopFlangeWidth,
					wallWidth:      shapeTrev.WallWidth
				);
			
			if (component.Geometry is ShapeL shapeL)
				return new ShapeConcreteL(
					height:     shapeL.H,
					width:      shapeL.B,
					t:          shapeL.Th,
					taper:      shapeL.Sh
				);
			
			if (component.Geometry is ShapeLl shapeLl)
				return new ShapeConcreteLInverted(
					height:     shapeLl.H,
					width:      shapeLl.B,
					t:          shapeLl.Th,
					taper:      shapeLl.Sh
				);
			
			if (component.Geometry is ShapeU shapeU)
				return new ShapeConcreteU(
					width:     shapeU.B,
					height:    shapeU.H,
					tb:        shapeU.Tb,
					tl:        shapeU.Tl,
					tr:        shapeU.Tr
				);
			
			if (component.Geometry is ShapeOHollow shapeOHollow)
				return new ShapeConcreteOHollow(
					diameter:      shapeOHollow.Diameter,
					thickness:     shapeOHollow.Thickness,
					discrArcAngle: shapeOHollow.ArcDiscrAngle
				);
			
			if (component.Geometry is ShapeTrev1 shapeTrev1)
				return new ShapeConcreteTrev1(
					width:           shapeTrev1.Width,
					height:          shapeTrev1.Height,
					topFlangeWidth:  shapeTrev1.TopFlangeWidth,
					wallWidth:       shapeTrev1.WallWidth,
					topFlangeHaunch: shapeTrev1.TopFlangeHaunch
				);
			
			if (component.Geometry is ShapeTrev2 shapeTrev2)
				return new ShapeConcreteTrev2(
					width:           shapeTrev2.Width,
					height:          shapeTrev2.Height,
					topFlangeWidth:  shapeTrev2.TopFlangeWidth,
					wallWidth:       shapeTrev2.WallWidth,
					wallHaunch:      shapeTrev2.WallHaunch
				);
			
			if (component.Geometry is BeamShapeRevU revU)
				return new ShapeConcreteRevU(
					height:       revU.H,
					width:        revU.B,
					Tl:           revU.Tl,
					Tr:           revU.Tr,
					Tb:           revU.Tb
				);
			
			if (component.Geometry is ShapeTT shapeTT)
				return new ShapeConcreteTT(
					width:         shapeTT.Width,
					height:        shapeTT.Height,
					topFlangeWidth: shapeTT.TopFlangeWidth,
					wallWidth:     shapeTT.WallWidth,
					wallSpace:     shapeTT.WallSpace
				);
			
			if (component.Geometry is ShapeTT1 shapeTT1)
				return new ShapeConcreteTT1(
					width:           shapeTT1.Width,
					height:          shapeTT1.Height,
					topFlangeWidth:  shapeTT1.TopFlangeWidth,
					wallWidth:       shapeTT1.WallWidth,
					topFlangeHaunch: shapeTT1.TopFlangeHaunch,
					wallHaunch2:     shapeTT1.WallHaunch2,
					wallSpace:       shapeTT1.WallSpace
				);
			
			if (component.Geometry is ShapeT1 shapeT1)
				return new ShapeConcreteT1(
					width:           shapeT1.Width,
					height:          shapeT1.Height,
					wallWidth:       shapeT1.WallWidth,
					topFlangeWidth:  shapeT1.TopFlangeWidth,
					topFlangeHaunch: shapeT1.TopFlangeHaunch
				);
			
			if (component.Geometry is ShapeT2 shapeT2)
				return new ShapeConcreteT2(
					width:           shapeT2.Width,
					height:          shapeT2.Height,
					wallWidth:       shapeT2.WallWidth,
					topFlangeWidth:  shapeT2.TopFlangeWidth,
					wallHaunch:      shapeT2.WallHaunch
				);
			
			
			if (component.Geometry is ShapeTChamfer1 shapeTChamfer1)
				return new ShapeConcreteTChamfer1(
					width:           shapeTChamfer1.Width,
					height:          shapeTChamfer1.Height,
					topFlangeWidth:  shapeTChamfer1.TopFlangeWidth,
					wallWidth:       shapeTChamfer1.WallWidth,
					topFlangeHaunch2: shapeTChamfer1.TopFlangeHaunch2,
					wallHaunch2:     shapeTChamfer1.WallHaunch2
				);
				
			if (component.Geometry is ShapeTChamfer2 shapeTChamfer2)
				return new ShapeConcreteTChamfer2(
					width:           shapeTChamfer2.Width,
					height:          shapeTChamfer2.Height,
					topFlangeWidth:  shapeTChamfer2.TopFlangeWidth,
					wallWidth:       shapeTChamfer2.WallWidth,
					topFlangeHaunch2: shapeTChamfer2.TopFlangeHaunch2,
					wallHaunch1:     shapeTChamfer2.WallHaunch1,
					wallHaunch2:     shapeTChamfer2.WallHaunch2
				);
			
			if (component.Geometry is Trapezoid1 trapezoid1)
				return new ShapeConcreteTrapezoid(
					Bt:        trapezoid1.Bt,
					Bb:        trapezoid1.Bb,
					H:         trapezoid1.H
				);
			
			if (component.Geometry is BeamShapeIHaunchChamfer iHaunchChamfer)
				return new ShapeConcreteIHaunchChamfer(
					Bbf:       iHaunchChamfer.Bbf,
					Hbf:       iHaunchChamfer.Hbf,
					Hbfh:      iHaunchChamfer.Hbfh,
					Bw:        iHaunchChamfer.Bw,
					H:         iHaunchChamfer.H,
					Htfh:      iHaunchChamfer.Htfh,
					Htf:       iHaunchChamfer.Htf,
					Btf:       iHaunchChamfer.Btf,
					Bwh:       iHaunchChamfer.Bwh
				);
			
			if (component.Geometry is BeamShapeIHaunchChamferAssym iHaunchChamferAssym)
				return new ShapeConcreteIHaunchChamferAsym(
					iHaunchChamferAssym.Bbf,
					iHaunchChamferAssym.Hbf,
					iHaunchChamferAssym.Hbfh,
					iHaunchChamferAssym.Bw,
					iHaunchChamferAssym.Bwh,
					iHaunchChamferAssym.H,
					iHaunchChamferAssym.Htfh,
					iHaunchChamferAssym.Htf,
					iHaunchChamferAssym.Btfl,
					iHaunchChamferAssym.Btfr
				);
			
			if (component.Geometry is BeamShapeBox box)
				return new ShapeConcreteBox(
					Bw:        box.Bw,
					Bw2:       box.Bw2,
					Bw3:       box.Bw3,
					H:         box.H,
					C:         box.C,
					C2:        box.C2,
					Htf:       box.Htf,
					Hf:        box.Hf,
					Hf2:       box.Hf2,
					O:         box.O
				);
			
			if (component.Geometry is BeamShapeBox1 box1)
				return new ShapeConcreteBox1(
					Bw:        box1.Bw,
					Bw2:       box1.Bw2,
					Bw3:       box1.Bw3,
					H:         box1.H,
					C:         box1.C,
					C2:        box1.C2,
					Htf:       box1.Htf,
					Htf2:      box1.Htf2,
					Hf:        box1.Hf,
					Hf2:       box1.Hf2,
					O:         box1.O
				);
			
			if (component.Geometry is RectOnTrapezoidSheetNeg rectTrapazoid)
				return new ShapeConcreteRectOnTrapezoidSheetNeg(
					width:        rectTrapazoid.Width,
					height:       rectTrapazoid.Height,
					sheetHeight:  rectTrapazoid.SheetHeight,
					sheetWidthA:  rectTrapazoid.SheetWidthA,
					sheetWidthB:  rectTrapazoid.SheetWidthB,
					sheetWidthBTot: rectTrapazoid.SheetWidthBTot
				);
			
			if (component.Geometry is RectOnTrapezoidSheet rectTrapazoidSheet)
				return new ShapeConcreteRectOnTrapezoidSheet(
					width:       rectTrapazoidSheet.Width,
					height:      rectTrapazoidSheet.Height,
					sheetHeight: rectTrapazoidSheet.SheetHeight,
					sheetWidthA: rectTrapazoidSheet.SheetWidthA,
					sheetWidthB: rectTrapazoidSheet.SheetWidthB,
					sheetWidthBTot: rectTrapazoidSheet.SheetWidthBTot
				);
			
			// An arbitrary region is wrapped as a general component shape.
			if (component.Geometry is Region2D region2D)
				return new ShapeGeneralCrossSectionComponent(region2D);

			#endregion

			throw new System.NotImplementedException(crossSection.GetType().Name + " type was not implemented yet in SingleComponent method");
		}

		private static ShapeSteelTICut CreateSteelShaperTrec(ICrossSection crossSection)
		{	
            var crossSectionTI = crossSection as CrossSectionTI;
            if (crossSectionTI != null)
            {
                var rhs = crossSection.Components.Items[0].Geometry as CssSteelShapeTrec;
                if (rhs != null)
                {
                    var cutI = crossSectionTI.CrossSection.Components.Items[0].Geometry as CssSteelShapeIrec;
                    if (cutI != null)
                    {
                        return new ShapeSteelTICut(new 
						ShapeSteelI(
                            width:       cutI.Width,
                            height:      cutI.Height,
                            tf:          cutI.FlangeThickness,
                            tw:          cutI.WebThickness,
                            taperFlange: cutI.TapperF,
                            innerRadius: cutI.Arc,
                            outerRadius: cutI.R1
                        ),
                        rhs.Height,
                        rhs.MirrorY
                        );
                    }

                }
            }
			throw new System.NotImplementedException(crossSection.GetType().Name + " type was not implemented yet in SingleComponent method");
		}

		/// <summary>
		/// A section that is not cold-formed gives a rolled hollow rectangle, which keeps both
		/// radii and the web buckling depth. A cold-formed section gives a thin-walled shape that
		/// takes only the inner radius.
		/// </summary>
		private static ICssShape CreateSteelShapeRhsRolledOrCF(ICrossSection crossSection, CssSteelRectangularHollow rhs)
		{
			if (crossSection.Fabrication != FabricationType.CF)
            {
                ShapeSteelRectangularHollow shapeSteelRectangularHollow = new(
                    height: rhs.Depth,
                    width: rhs.Width,
                    thickness: rhs.Thickness,
                    innerRadius: rhs.InnerRadius,
                    outerRadius: rhs.OuterRadius,
                    webBucklingDepth: rhs.WebBucklingDepth
                );
                return shapeSteelRectangularHollow;
            }
            else
            {
                ShapeThinWalledRectangularHollow shapeThinWalledRHS =  new(
                    Height: rhs.Depth,
                    Width: rhs.Width,
                    Thickness: rhs.Thickness,
                    InnerRadius: rhs.InnerRadius
                );
                return shapeThinWalledRHS;
            }
        }

		/// <summary>
		/// The material decides the shape family. Timber and concrete are tested first, and
		/// anything else, including a null material, falls through to steel.
		/// </summary>
		private static ICssShape Rectangle2D(ICssComponent component)
        {
			Rectangle2D rect = (Rectangle2D)component.Geometry;
			if(component.Material is IMatTimber)
			{
				return new ShapeTimberRectangle(rect.Width, rect.Height);
			}
			else if (component.Material is IMatConcrete)
			{
				return new ShapeConcreteRectangle(rect.Width, rect.Height); 
			}
			else
			{
				return new ShapeSteelRectangle(rect.Width, rect.Height);
			}
		}

		/// <summary>
		/// Matches cold-formed section classes by type alone and builds thin-walled shapes from the
		/// section's own properties, without reading Components. It returns null when nothing
		/// matches, so Convert continues with PairComponent.
		/// </summary>
		private static ICssShape NoComponent(ICrossSection crossSection)
        {
			// CF Omega
			CrossSectionCFOmega crossSectionC = crossSection as CrossSectionCFOmega;
			if (crossSectionC != null)
            {
				return new ShapeThinWalledOmega(crossSectionC.Width, crossSectionC.UpperFlWidth, crossSectionC.Height, crossSectionC.Thickness,
					crossSectionC.Radius, crossSectionC.MirrorY);
            }
			// CF C
			CrossSectionCFC crossSectionC2 = crossSection as CrossSectionCFC;
			if (crossSectionC2 != null)
            {
				return new ShapeThinWalledC(crossSectionC2.Width, crossSectionC2.Height, crossSectionC2.Thickness,
					crossSectionC2.Radius, crossSectionC2.Lip, crossSectionC2.MirrorZ);
            }
			// CF Cp
			CrossSectionCFCp crossSectionCp = crossSection as CrossSectionCFCp;
			if (crossSectionCp != null)
			{
				return new ShapeThinWalledCp(crossSectionCp.Width, crossSectionCp.Height, crossSectionCp.Thickness, crossSectionCp.Radius, crossSectionCp.Lip, crossSectionCp.Lip2, crossSectionCp.Lip2Angle, crossSectionCp.MirrorZ);
			}
			CrossSectionCFL crossSectionL = crossSection as CrossSectionCFL;
			if (crossSectionL != null)
			{
				return new ShapeThinWalledL(crossSectionL.Width, crossSectionL.Height, crossSectionL.Thickness,
					crossSectionL.Radius, crossSectionL.MirrorY, crossSectionL.MirrorZ);
			}
			// CF Lgen
			CrossSectionCFLgen crossSectionLgen = crossSection as CrossSectionCFLgen;
			if (crossSectionLgen != null)
			{
				return new ShapeThinWalledLgen(crossSectionLgen.Width, crossSectionLgen.Height, crossSectionLgen.Angle, crossSectionLgen.Thickness,
					crossSectionLgen.Radius, crossSectionLgen.MirrorY, crossSectionLgen.MirrorZ);
			}
			// CF Z
			CrossSectionCFZ crossSectionZ = crossSection as CrossSectionCFZ;
			if (crossSectionZ != null)
            {
				return new ShapeThinWalledZ(crossSectionZ.Width, crossSectionZ.Height, crossSectionZ.Thickness,
					crossSectionZ.Radius, crossSectionZ.MirrorZ);
            }
			// CF Zed
			CrossSectionCFZed crossSectionZed = crossSection as CrossSectionCFZed;
			if (crossSectionZed != null)
            {
				return new ShapeThinWalledZed(crossSectionZed.Width, crossSectionZed.Height, crossSectionZed.Thickness, 
					crossSectionZed.Radius, crossSectionZed.Lip, crossSectionZed.MirrorZ);
            }

			// CF RegPolygon
			CrossSectionCFRegPolygon crossSectionCFRegPolygon = crossSection as CrossSectionCFRegPolygon;
			if (crossSectionCFRegPolygon != null)
			{
				var shape = new ShapeThinWalledRegPolygon(
					radius: crossSectionCFRegPolygon.Radius,
					thickness: crossSectionCFRegPolygon.Thickness,
					foldRadius: crossSectionCFRegPolygon.FoldRadius,
					vertices: crossSectionCFRegPolygon.Vertices);
				
				return shape;
			}
			// CF Sigma
			CrossSectionCFSigma crossSectionSigma = crossSection as CrossSectionCFSigma;
			if (crossSectionSigma != null)
			{
				return new ShapeThinWalledSigma(crossSectionSigma.Width, crossSectionSigma.Height, crossSectionSigma.Thickness,
					crossSectionSigma.Radius, crossSectionSigma.H1, crossSectionSigma.H2, crossSectionSigma.B1, crossSectionSigma.Lip,
					crossSectionSigma.MirrorZ);
			}
			// CF U
			CrossSectionCFU crossSectionCFU = crossSection as CrossSectionCFU;
			if (crossSectionCFU != null)
			{
				return new ShapeThinWalledU(
					Width: crossSectionCFU.Width, 
					Height: crossSectionCFU.Height, 
					Thickness: crossSectionCFU.Thickness,
					Radius: crossSectionCFU.Radius,
					MirrorZ: crossSectionCFU.MirrorZ);
			}
            // CF 2C
            CrossSectionCF2Co cf2c = crossSection as CrossSectionCF2Co;
            if (cf2c != null)
            {
                return new ShapeThinWalled2Co(
                    width: cf2c.Width,
                    height: cf2c.Height,
                    thickness: cf2c.Thickness,
                    radius: cf2c.Radius,
                    lip: cf2c.Lip,
                    distance: cf2c.Distance);
            }
            // CF 2Cp
            CrossSectionCF2Cpo c2cp = crossSection as CrossSectionCF2Cpo;
            if (c2cp != null)
            {
                return new ShapeThinWalled2Cpo(c2cp.Width, c2cp.Height, c2cp.Thickness, c2cp.Radius, c2cp.Lip, c2cp.Lip2, c2cp.Lip2Angle, c2cp.Distance);
            }

            // CF CHS
            CrossSectionCFCHS crossSectionCHS = crossSection as CrossSectionCFCHS;
			if (crossSectionCHS != null)
			{
				var circHollow = new ShapeThinWalledCircularHollow(
					Diameter: crossSectionCHS.Diameter,
					Thickness: crossSectionCHS.Thickness);

				return circHollow;
			} 

			// CF General
			CrossSectionCFGeneral crossSectionCFGeneral = crossSection as CrossSectionCFGeneral;
			// The general cold-formed shape follows a centerline. The centerline is converted by
			// Geometry2DConvertor and then rebuilt as a shapes Polyline by ConvertPolyline below.
			if (crossSectionCFGeneral != null)
			{
				var shape = new ShapeThinWalledGeneral(
						ConvertPolyline(Geometry2DConvertor.Convert(crossSectionCFGeneral.Centerline, null)),
						crossSectionCFGeneral.Thickness,
						crossSectionCFGeneral.Radius);

				return shape;
			}

			return null;	           
		}

		/// <summary>
		/// Recognises box sections by class. The three plated boxes append four weld materials in
		/// the order 0, 2, 1, 3. That order matches their weld arguments: top or top-left uses 0,
		/// bottom or top-right uses 2, inner or bottom-left uses 1, and outer or bottom-right uses
		/// 3. The boxes made from rolled profiles add no weld materials. It returns null when no
		/// box class matches.
		/// </summary>
		private static ICssShape BoxComponent(ICrossSection crossSection, List<(IMaterial, MaterialType)> materials)
        {
			#region BoxFl
			CrossSectionBoxFl crossSectionBoxFl = crossSection as CrossSectionBoxFl;
			if (crossSectionBoxFl != null)
			{
                materials.Add(GetWeldMaterial(crossSection, 0));
                materials.Add(GetWeldMaterial(crossSection, 2));
                materials.Add(GetWeldMaterial(crossSection, 1));
                materials.Add(GetWeldMaterial(crossSection, 3));
                return new ShapeSteelBoxFl(
					webHeight:     crossSectionBoxFl.WebHeight,
					upperFlWidth:   crossSectionBoxFl.UpperFlangeWidth,
					upperFlThickness: crossSectionBoxFl.UpperFlangeThickness,
					lowerFlWidth:   crossSectionBoxFl.BottomFlangeWidth,
					lowerFlThickness: crossSectionBoxFl.BottomFlangeThickness,
					webThickness:  crossSectionBoxFl.WebThickness,
					webDistance:   crossSectionBoxFl.WebDistance,
					weldTop:       GetWeld(crossSectionBoxFl, 0),
					weldBottom:    GetWeld(crossSectionBoxFl, 2),
					weldInner:     GetWeld(crossSectionBoxFl, 1),
					weldOuter:     GetWeld(crossSectionBoxFl, 3)
				);
			}
			#endregion
			#region BoxWeb
			// This box is always built with MirrorY false, whatever the section holds.
			CrossSectionBoxWeb crossSectionBoxWeb = crossSection as CrossSectionBoxWeb;
			if (crossSectionBoxWeb != null)
			{
                materials.Add(GetWeldMaterial(crossSection, 0));
                materials.Add(GetWeldMaterial(crossSection, 2));
                materials.Add(GetWeldMaterial(crossSection, 1));
                materials.Add(GetWeldMaterial(crossSection, 3));
                return new ShapeSteelBoxWeb(
					TopFlangeWidth:     crossSectionBoxWeb.UpperFlangeWidth,
					TopFlangeThickness: crossSectionBoxWeb.UpperFlangeThickness,
					BottomFlangeWidth:     crossSectionBoxWeb.BottomFlangeWidth,
					BottomFlangeThickness: crossSectionBoxWeb.BottomFlangeThickness,
					WebThickness:     crossSectionBoxWeb.WebThickness,
					FlangeDistance:      crossSectionBoxWeb.FlangeDistance,
					MirrorY:          false,
					TopLeft:      GetWeld(crossSectionBoxWeb, 0),
					TopRight:   GetWeld(crossSectionBoxWeb, 2),
					BottomLeft:    GetWeld(crossSectionBoxWeb, 1),
					BottomRight:    GetWeld(crossSectionBoxWeb, 3)
				);
			}
			#endregion
			#region BoxDelta
			CrossSectionBoxDelta crossSectionBoxDelta = crossSection as CrossSectionBoxDelta;
			if (crossSectionBoxDelta != null)
			{
                materials.Add(GetWeldMaterial(crossSection, 0));
                materials.Add(GetWeldMaterial(crossSection, 2));
                materials.Add(GetWeldMaterial(crossSection, 1));
                materials.Add(GetWeldMaterial(crossSection, 3));
                // The web height is derived from the total height minus both flanges. For example,
                // Height 500, bottom flange 20 and upper flange 25 give webHeight 455.
                return new ShapeSteelBoxDelta(
					upperFlWidth:     crossSectionBoxDelta.UpperFlangeWidth,
					upperFlThickness: crossSectionBoxDelta.UpperFlangeThickness,
					lowerFlWidth:     crossSectionBoxDelta.BottomFlangeWidth,
					lowerFlThickness: crossSectionBoxDelta.BottomFlangeThickness,
					webHeight:     crossSectionBoxDelta.Height -
				            crossSectionBoxDelta.BottomFlangeThickness -
				            crossSectionBoxDelta.UpperFlangeThickness,
					webThickness:     crossSectionBoxDelta.WebThickness,
					webDistance:      crossSectionBoxDelta.WebDistance,
					overlap:          crossSectionBoxDelta.Overlap,
					alignment: GetBoxAlignment(crossSectionBoxDelta.WebAlignment),
					mirrorY:          crossSectionBoxDelta.MirrorY,
					weldTop:          GetWeld(crossSectionBoxDelta, 0),
					weldBottom:       GetWeld(crossSectionBoxDelta, 2),
					weldInner:        GetWeld(crossSectionBoxDelta, 1),
					weldOuter:        GetWeld(crossSectionBoxDelta, 3)
				);
			}
			#endregion
			#region Box2I
			// Built-up boxes convert their inner CrossSection through SingleComponent and cast the
			// result. A profile of another shape type makes the cast throw.
			CrossSectionBox2I crossSectionBox2I = crossSection as CrossSectionBox2I;
			if (crossSectionBox2I != null)
			{
				return new ShapeSteelBox2I((ShapeSteelI)SingleComponent(crossSectionBox2I.CrossSection));
			}
			#endregion
			#region Box2U
			CrossSectionBox2U crossSectionBox2U = crossSection as CrossSectionBox2U;
			if (crossSectionBox2U != null)
			{
				return new ShapeSteelBox2U((ShapeSteelChannel)SingleComponent(crossSectionBox2U.CrossSection));
			}
			#endregion
			#region Box2L
			CrossSectionBox2L crossSectionBox2L = crossSection as CrossSectionBox2L;
			if (crossSectionBox2L != null)
			{
				return new ShapeSteelBox2L((ShapeSteelAngle)SingleComponent(crossSectionBox2L.CrossSection));
			}
			#endregion	

			#region Box4L
			CrossSectionBox4L crossSectionBox4L = crossSection as CrossSectionBox4L;
			if (crossSectionBox4L != null)
			{
				return new ShapeSteelBox4L((ShapeSteelAngle)SingleComponent(crossSectionBox4L.CrossSection));
			}
			#endregion	

			return null;
		}

		/// <summary>
		/// Maps the three known alignments one to one. Any other value is treated as Center.
		/// </summary>
		private static ShapeSteelBoxDelta.BoxAlignment GetBoxAlignment(CssAlignment cssAlignment)
		{
			switch (cssAlignment)
			{
				case CssAlignment.Center:
					return ShapeSteelBoxDelta.BoxAlignment.Center;
				case CssAlignment.Left:
					return ShapeSteelBoxDelta.BoxAlignment.Left;
				case CssAlignment.Right:
					return ShapeSteelBoxDelta.BoxAlignment.Right;
				default:
					return ShapeSteelBoxDelta.BoxAlignment.Center;
			}
		}

		private static Weld GetWeld(ICrossSection crossSection, int index)
		{
			if (index >= crossSection.Welds.Count)
			{
				return Weld.None;
			}
			var weld = crossSection.Welds[index];
			return new Weld(
				ConvertWeldType(weld.WeldType),
				weld.Size);
		}

		/// <summary>
		/// A missing weld, a null material or a negative material id gives a null entry, so the
		/// list positions stay aligned. The type is always the weld kind, as the shapes' weld slots take.
		/// </summary>
		private static (IMaterial, MaterialType) GetWeldMaterial(ICrossSection crossSection, int index)
        {
            if (index >= crossSection.Welds.Count)
            {
                return (null, MaterialType.WeldJoined);
            }
            var material = crossSection.Welds[index].Material;
            if (material == null)
            {
                return (null, MaterialType.WeldJoined);
            }
			if (material.Id < 0)
            {
                return (null, MaterialType.WeldJoined);
            }
            return (material, MaterialType.WeldJoined);
        }

		/// <summary>
		/// Maps each weld type code to the shapes' weld type one to one, with FilletDouble becoming
		/// DoubleFillet. An unlisted code throws NotImplementedException instead of falling back to
		/// a default.
		/// </summary>
		private static WeldType ConvertWeldType(WeldTypeCode weldType)
		{
			switch (weldType)
			{
				case WeldTypeCode.None:
					return WeldType.None;
				case WeldTypeCode.Fillet:
					return WeldType.Fillet;
				case WeldTypeCode.FilletDouble:
					return WeldType.DoubleFillet;
				case WeldTypeCode.Bevel:
					return WeldType.Bevel;
				case WeldTypeCode.Pjp:
					return WeldType.PJP;
				case WeldTypeCode.PjpRear:
					return WeldType.PJPRear;
				case WeldTypeCode.LengthAtHaunch:
					return WeldType.LengthAtHaunch;
				case WeldTypeCode.FilletRear:
					return WeldType.FilletRear;
				case WeldTypeCode.Contact:
					return WeldType.Contact;
				case WeldTypeCode.Intermittent:
					return WeldType.Intermittent;
				default: 
					throw new NotImplementedException($"Unknown weld type {weldType}");
			}
		}

		#region Geometry 2D
		
		/// <summary>
		/// Rebuilds a polyline as a start point plus a list of segments. An empty input returns an
		/// empty Polyline. The first segment supplies the start point, and every later segment
		/// supplies one LineSegment or CircularArcSegment ending at its end point.
		/// </summary>
		public static Polyline ConvertPolyline(SyneLin.GeometricItems.Polyline polyline)
		{
			if (!polyline.Segments.Any())
				return new Polyline();

			var firstSegment = polyline.Segments[0];
			var firstPoint = new Point2D();
			var segments = new List<Segment>();

			// Only Start2 and CenterStart2 give a start point. With any other first segment,
			// firstPoint keeps the value from Point2D's parameterless constructor.
			if (firstSegment.Type == SegmentType
				.Start2 ||
			    firstSegment.Type == SegmentType
				.CenterStart2)
			{
				firstPoint = new Point2D(firstSegment.Parameters[0], firstSegment.Parameters[1]);
			}

			// The first segment is always skipped here, whatever its type. For example,
			// Start2(0,0), Line2(1,0), ArcCenter2(a,b,c,2,1) gives start (0,0), a line to (1,0),
			// and an arc built from a, b, c that ends at (2,1).
			foreach (var segment in polyline.Segments.Skip(1))
			{
				Point2D point;
				switch (segment.Type)
				{
					case SegmentType.Line2:
					case SegmentType.GeneralLine2:
						point = new Point2D(segment.Parameters[0], segment.Parameters[1]);
						segments.Add(new LineSegment(point));
						break;
					case SegmentType.ArcCenter2:
					case SegmentType.GeneralArcCenter2:
						// For arcs, parameters 3 and 4 are the end point, and parameters 0 to 2
						// are passed to CircularArcSegment unchanged.
						point = new Point2D(segment.Parameters[3], segment.Parameters[4]);
						segments.Add(new CircularArcSegment(segment.Parameters[0], segment.Parameters[1], segment.Parameters[2], point));
						
						break;
					default:
						// Any segment type other than the line and arc kinds above stops the
						// conversion with NotImplementedException.
						throw new NotImplementedException($"Segment type {segment.Type} not implemented");

				}
			}
			return new Polyline(firstPoint, segments);
		}
		#endregion
	}
}
