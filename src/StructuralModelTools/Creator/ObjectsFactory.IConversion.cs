/*
 * Converts objects from the open model into their structural-model counterparts: reinforced
 * cross-sections with their bars, stirrups, tendons and ducts, 3D polylines, and 1D elements. Each
 * converter casts both the source and the target object and returns true without changing anything
 * if either cast fails. It then copies the id and resolves referenced ids through ConvertSimple,
 * which shares the creator, open model, reference map and message list. Errors are reported to the
 * message list rather than through the return value.
 */
using System;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using GALVENO.Services.Concrete.ReinforcedSection;
using CI.Geometry2D;
using SyneLin.OpenModel.Geometry2D;
using GALVENO.Services.NonConformity;
using PrideZa.Diagnostics;
using MaterialDuct = GALVENO.Services.Concrete.ReinforcedSection.MaterialDuct;
using OpenMaterialDuctId = SyneLin.OpenModel.CrossSection.MaterialDuct;

namespace StructuralModelTools.Creator
{
    public partial class ObjectsFactory
    {
        bool ConvertReinforcedCrossSection(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
            ReferenceElementMap refMap, OpenMessages messages)
        {
            var sm = smObj as IReinforcedSection;
            var open = openObj as ReinforcedCrossSection;

            if (sm == null || open == null)
                return true;

            sm.Id = open.Id;

            sm.Name = open.Name;

            // The section's base cross-section is resolved from the open section's MaterialId
            // through the cross-section reference. If the result is not an ICrossSection, the as
            // cast leaves Material null.
            sm.Material = ConvertSimple(creator, open, OpenMemberIdEnum.A_CrossSectionId, open.MaterialId, openModel, refMap, messages) as CI.StructModel.Libraries.CrossSection.ICrossSection;

            foreach (ReinforcedBar openBar in open.ReinforcedBars)
            {
                var material = ConvertSimple(creator, openBar, OpenMemberIdEnum.A_MaterialId, openBar.MaterialId, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;
                // Each plain bar becomes its own layer, with the same point passed as both start
                // and end coordinates, so the layer sits on the bar's position.
                var bar = new ReinfCreatorBarsLayer(
                    1,
                    openBar.DiameterMm,
                    openBar.Point.X,
                    openBar.Point.Y,
                    openBar.Point.X,
                    openBar.Point.Y,
                    material);

                // The bar is added with zero offsets, so its coordinates are taken as given in the
                // open section.
                bool barAdded = bar.AddTo(sm, 0, 0);

                var nc = bar.SetError(null, false);
            }

            int stirrupId = 1;

            foreach (Stirrup stirrup in open.Stirrups)
            {
                var material = ConvertSimple(creator, stirrup, OpenMemberIdEnum.A_MaterialId, stirrup.MaterialId, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMatReinforcement;

                var line = new CI.Geometry2D.PolyLine2D();
                bool converted = ConvertPolyline2D(creator, stirrup.Geometry, line, openModel, refMap, messages);
                // The count is converted with floating division, so a stirrup of 3 bars gives 2.0
                // and one of 4 bars gives 2.5 rather than being truncated to 2.
                var oneStirrup = new OneStirrup(stirrup.CenterlineLength, material,
                                    (stirrup.BarCount + 1) / 2.0, stirrup.DiameterInnerMm, stirrup.VerticalDistanceMm,
                                    stirrup.UpperSpacingMm, stirrup.LowerSpacingMm,
                                    sm as IReinforcedSectionObserver);
                // The converted 2D polyline is wrapped as one vertex set and appended to the
                // stirrup's polyline collection.
                var vertices = new InputVertexPolyLine(line);
                oneStirrup.Polyline.Add(vertices);

                // Every vertex set, not only the new one, is pointed at the section as its
                // observer, so edits to the stirrup shape reach the section.
                foreach (var v in oneStirrup.Polyline)
                {
                    v.ServicesObserver = sm as IReinforcedSectionObserver;
                }

                // Stirrup ids are numbered 1, 2, 3… per section by a local counter and do not come
                // from the open model.
                oneStirrup.Id = stirrupId++;

                sm.Stirrups.ReinforcedStirrupsGroups.Add(oneStirrup);
            }

            // Observers are attached after all bars and stirrups exist and before any tendons are
            // added.
            ReinforcedSectionHelper.ObserverAdd(sm);

            // A single tendon creator, chosen by the project's national code, is reused for every
            // tendon bar and duct of this section.
            var tendonsCreator = TendonsCssCreator.GetCssTendons(creator.ProjectData.NationalCode);
            foreach (TendonBar openBar in open.TendonBars)
            {
                var material = ConvertSimple(creator, openBar, OpenMemberIdEnum.A_MaterialId, openBar.MaterialId, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

                // A bar without a duct is set up as a bare tendon. A bar with a duct is set up
                // together with its linear duct. Either way, it is committed to the section by
                // AddTo below.
                if (openBar.Duct == null)
                {
                    tendonsCreator.AddBarOnly(
                    openBar.Point.X,
                    openBar.Point.Y,
                    material as CI.StructModel.Libraries.Material.IMatPrestressSteel,
                    openBar.DiameterMm,
                    openBar.AreaOfMaterialMm2,
                    sm,
                    3,
                    0,
                    0,
                    openBar.IsAutomaticOvershoot);
                }
                else
                {
                    // Only a Concrete duct maps to concrete. Every other open duct material is
                    // treated as steel.
                    MaterialDuct tendonDuctMaterial = openBar.Duct.MaterialDuctId == OpenMaterialDuctId.Concrete ? MaterialDuct.Concrete : MaterialDuct.Steel;
                    tendonsCreator.AddBarAndDuctLinear(
                        openBar.Point.X,
                        openBar.Point.Y,
                        openBar.Duct.DuctDiameterMm,
                        material as CI.StructModel.Libraries.Material.IMatPrestressSteel,
                        tendonDuctMaterial,
                        openBar.DiameterMm,
                        openBar.AreaOfMaterialMm2,
                        sm,
                        3,
                        0,
                        0,
                        openBar.IsAutomaticOvershoot);
                }

                var tendonBar = tendonsCreator.AddTo(sm);
            }

            // Stand-alone ducts with no tendon bar inside are added after all tendon bars.
            foreach (TendonDuct openDuct in open.TendonDucts)
            {
                MaterialDuct tendonDuctMaterial = openDuct.MaterialDuctId == OpenMaterialDuctId.Concrete ? MaterialDuct.Concrete : MaterialDuct.Steel;
                var ductAdded = tendonsCreator.AddDuctOnly(
                    openDuct.Point.X,
                    openDuct.Point.Y,
                    openDuct.DuctDiameterMm,
                    openDuct.DuctThicknessMm,
                    tendonDuctMaterial,
                    sm,
                    openDuct.IsAutomaticOvershoot);
            }

            bool success = true;
            // Every bar of every reinforcement group is tested for a tendon duct backing clash.
            // The scan stops at the first flagged bar, so at most one error message is added per
            // section.
            foreach (IReinfBarsGroupBase group in sm.Reinforcement.ReinforcementGroups)
            {
                foreach (IReinfBarBase bar in group.TheBars)
                {
                    if (CheckTendonDuctByBacking(sm, bar))
                    {
                        ideaLogger.LogError(Resources.ReferenceErrorTendonBacking, null);
                        messages.Add(new OpenMessage(MessageNumber.C_ReferenceErrorTendonBacking, open, Resources.CreatingSectionError, string.Empty));
                        success = false;
                        break;
                    }
                }

                if (!success)
                    break;
            }

            // The method returns true on every path, so a backing clash is visible to callers only
            // through the log and the messages list.
            return true;
        }

        bool ConvertPolyline3D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
            ReferenceElementMap refMap, OpenMessages messages)
        {
            var sm = smObj as CI.Geometry3D.PolyLine3D;
            var open = openObj as SyneLin.OpenModel.Geometry3D.PolyLine3D;
            if (sm == null || open == null)
                return true;

            sm.Id = open.Id;
            // Existing segments are removed first, so the polyline ends up holding only the open
            // polyline's referenced elements, in their order.
            sm.Clear();
            foreach (var element in open.ReferencedElements)
            {
                // References that do not resolve to an ISegment3D are skipped, so the result may
                // have fewer segments than the open polyline lists.
                var sg = ConvertSimple(creator, open, OpenMemberIdEnum.A_ReferencedElementId, element, openModel, refMap, messages) as ISegment3D;
                if (sg != null)
                    sm.Add(sg);
            }
            return true;
        }


        bool ConvertElement1D(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel,
            ReferenceElementMap refMap, OpenMessages messages)
        {
            var sm = smObj as CI.StructModel.Structure.Element1D;
            var open = openObj as SyneLin.OpenModel.Model.Element1D;
            if (sm == null || open == null)
                return true;
            sm.Id = open.Id;
            // Converting CreSection for element 
            var cross = ConvertSimple(creator, open, OpenMemberIdEnum.A_CrSectionId, open.CrSectionId, openModel, refMap, messages);
            // The primary section may resolve to a plain cross-section or to a reinforced section.
            // For a reinforced section, its underlying Material cross-section is what the element
            // uses.
            if (cross is CI.StructModel.Libraries.CrossSection.ICrossSection)
            {
                sm.CrSection = cross as CI.StructModel.Libraries.CrossSection.ICrossSection;
            }
            else if (cross is IReinforcedSection)
            {
                sm.CrSection = (cross as IReinforcedSection).Material;
            }
            // Converting SecondaryCrSection for element
            var secCross = ConvertSimple(creator, open, OpenMemberIdEnum.A_SecondaryCrSectionId, open.SecondaryCrSectionId, openModel, refMap, messages);
            // The secondary section is resolved in the same way. If it resolves to neither type,
            // it stays null until the fallback below.
            if (secCross is CI.StructModel.Libraries.CrossSection.ICrossSection)
            {
                sm.SecondaryCrSection = secCross as CI.StructModel.Libraries.CrossSection.ICrossSection;
            }
            else if (secCross is IReinforcedSection)
            {
                sm.SecondaryCrSection = (secCross as IReinforcedSection).Material;
            }
            // secondary cross section falls back to the primary one
            if (sm.SecondaryCrSection == null)
            {
                sm.SecondaryCrSection = sm.CrSection;
            }

            // The element's path is its referenced geometric segment. A reference that is not an
            // ISegment3D leaves Path null.
            sm.Path = ConvertSimple(creator, open, OpenMemberIdEnum.A_ReferencedElementId, open.ReferencedElementId, openModel, refMap, messages) as ISegment3D;
            sm.Description = open.Description;
            sm.Id = open.Id;
            sm.Type = open.Type;
            sm.DcsRotationDeg = open.DcsRotationDeg;
            sm.OffsetY = open.OffsetY;
            sm.OffsetZ = open.OffsetZ;
            sm.SelfWeightCoeff = open.SelfWeightCoeff;
            sm.Sigma0 = open.Sigma0;
            sm.IsDesignRodWithNormalForceInFlexureCheck = open.IsDesignRodWithNormalForceInFlexureCheck;
            return true;
        }
    }
}
