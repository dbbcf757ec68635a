/*
 * Builds the subsoil and foundation part of a connection's analysis model for base plates anchored
 * to concrete blocks. AddSubsoilRegions runs first in effect, because it fills
 * analysisModel.MapSubsoil (base plate UniqueId to the ids of the members that carry it) and
 * MapCrtBlock. AddFoundation and AddShearFrictionnSubsoil only read MapSubsoil, so without that
 * mapping they add nothing. AddFoundation adds stiffness materials and contacts per mapped shell.
 * AddShearFrictionnSubsoil adds a shear node under each plate and ties the supporting mesh nodes
 * to it. Class fields such as lastMaterialId, mapMaterialsThickness, supportedPointsFreeZ,
 * meshSetup and codeBridge are shared across these steps and across calls.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using ClipperLib;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// For each base-plate anchor grid, every subsoil member mapped to its plate that yields a
        /// shell gets a new foundation material. Its Winkler modulus is computed from the concrete
        /// block, and a contact and a node at the plate origin are added.
        /// </summary>
        private void AddFoundation(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            
            IEnumerable<IAnchorGrid> anchorings = AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel);
            foreach (var anchorGrid in anchorings)
            {
                var basePlate = AnalysisModelCreatorOperations.AnchorBasePlateFoundation(anchorGrid);

                if (basePlate != null)
                {
                    IList<int> structMembers = null;
                    // Plates that AddSubsoilRegions did not map are skipped entirely.
                    if (analysisModel.MapSubsoil.TryGetValue(basePlate.UniqueId, out structMembers))
                    {
                        foreach (int idStructElem in structMembers)
                        {
                            IPshell shell;
                            if (GetPlateShell(analysisModel, idStructElem, out shell))
                            {
                                GeomOperation.IsAntiClockwise(basePlate.Geometry.Outline);

                                var matf = new Material30();
                                matf.WinklerModul = 3e10;
                                matf.PasternakModul = 0;
                                matf.ReductionFactor = 1e-6;
                                // Post-increment of the shared counter gives each foundation
                                // material a distinct id and advances it for later materials.
                                matf.ID = lastMaterialId++;
                                // The flag follows IsInsideBlock, which is true only when every
                                // plate outline point projects inside the block surface and base
                                // plates exist.
                                matf.FlagNonlinear = IsPositiveOffset(connectionModel, anchorGrid);

                                analysisModel.MaterialsFoundation.Add(matf);
                                shell.IdMaterialFoundation = matf.ID;

                                // material
                                var concreteBlock = anchorGrid.ConcreteBlock;
                                var widthPlate = basePlate.GetBoundingBox().Width;
                                var lengthPlate = basePlate.GetBoundingBox().Length;
                                // The smaller plan side of the plate bounding box, e.g. 0.3 for a
                                // 0.3 by 0.4 plate.
                                var lOrtht = lengthPlate < widthPlate ? lengthPlate : widthPlate;
                                // Resolved at run time through dynamic, so a material type without
                                // a matching GetFy throws a RuntimeBinderException here.
                                double fy = ((dynamic)basePlate.Material).GetFy(basePlate.Thickness);

                                double sigmap = 1000;

                                double blockDepth;
                                // Surface id 0 takes the whole block depth; any other id asks the
                                // block for the depth under that surface.
                                if (anchorGrid.ConcreteBlockSurfaceId != 0)
                                {
                                    blockDepth = concreteBlock.GetDepthForSelectedSurface(anchorGrid.ConcreteBlockSurfaceId);
                                }
                                else
                                {
                                    blockDepth = concreteBlock.Depth;
                                }
                                // Depths under 1 mm are replaced so the stiffness formula never
                                // receives a zero or near-zero depth.
                                if (blockDepth < 0.001)
                                {
                                    blockDepth = 0.5;
                                }
                                var concreteE = concreteBlock.Material.E;
                                var concretePoison = concreteBlock.Material.Poisson;

                                // The bearing strength used below comes from the code bridge for
                                // the block's concrete, replacing the value set above.
                                sigmap = codeBridge.ConcreteFc(concreteBlock.Material);
                                var lengthLHorizontalPlate = lengthPlate;
                                var lengthHorizontalPlate = widthPlate;

                                var tp = basePlate.Thickness;
                                var fyp = 1.0;
                                var Ml1 = 0.6;
                                var beta = 2.0;
                                var gamma = 1.5;
                                var gammap = 1.0;
                                var sigma_gamma = CalculatorConcreteBlock.ConcreteBlockCompressiveResistance(fyp, Ml1, beta, sigmap, gamma);

                                // tpp is the extra bearing width around the plate, derived from
                                // plate thickness, plate fy and the concrete resistance.
                                var tpp = CalculatorConcreteBlock.AdditionalBearingWidth(tp, fy, sigma_gamma, gammap);
                                lengthHorizontalPlate = Math.Max(lengthHorizontalPlate, 0);
                                lengthLHorizontalPlate = Math.Max(lengthLHorizontalPlate, 0);
                                // Bearing area from plate sides and tpp. Example: L=0.4, W=0.3,
                                // tpp=0.05 gives 2*0.4*2*0.05 + (0.3-0.05)*2*0.05 = 0.08 + 0.025 =
                                // 0.105.
                                double A = 2 * lengthLHorizontalPlate * 2*tpp + (lengthHorizontalPlate - tpp) * 2* tpp;
                                // When the strip area is almost zero (for instance tpp of 0), the
                                // full bounding-box area of the plate is used instead.
                                if (A < 0.001)
                                {
                                    A = lengthPlate * widthPlate;
                                }

                                // This computed stiffness is the value that stays on the material.
                                matf.WinklerModul = CalculatorConcreteBlock.Kstiffness(concreteE, concretePoison, A, blockDepth, lOrtht);

                                // contact
                                if (basePlate.UniqueId != idStructElem)
                                {
                                    // A contact is added only when the subsoil is a separate
                                    // member. A plate mapped to itself (the inside-block case)
                                    // gets no contact.
                                    AddContact(analysisModel, basePlate.UniqueId, idStructElem, basePlate.Thickness);
                                }
                                
                                 AddNodeGenerated(new Point3D(basePlate.LCS.Origin),
                                    analysisModel.Nodes);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each MapSubsoil entry keyed by a plate, gathers the distinct FEM node ids of its
        /// mapped 2D members other than the plate itself. It creates a shear node just below the
        /// plate origin and assigns one plate-aligned coordinate group to that node and to every
        /// gathered node it can resolve.
        /// </summary>
        private void AddShearFrictionnSubsoil(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            IEnumerable<IAnchorGrid> anchorings = AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel);
            // ToDictionary throws if two plates share a UniqueId.
            var plates = connectionModel.AllPlates.Values.ToDictionary(b => b.UniqueId, b => b);
            foreach (var subsoilEntry in analysisModel.MapSubsoil)
            {
                if (plates.TryGetValue(subsoilEntry.Key, out var basePlate))
                {
                    // The list lives per subsoil entry, so when an entry has several members, each
                    // later pass also revisits nodes gathered for earlier members.
                    IList<int> supportedMemebers = new List<int>();
                    IList<IFemElement2D> femsElems2D = null;
                    if (basePlate != null)
                    {
                        foreach (var uidStrMemb in subsoilEntry.Value)
                        {
                            if (basePlate.UniqueId != uidStrMemb && analysisModel.MapStructuralElem2D.TryGetValue(uidStrMemb, out femsElems2D))
                            {
                                foreach (var femElement in femsElems2D)
                                {
                                    // Contains keeps each node id once; the fourth node is read
                                    // only for quad elements.
                                    if (!supportedMemebers.Contains(femElement.IdNode0))
                                    {
                                        supportedMemebers.Add(femElement.IdNode0);
                                    }
                                    if (!supportedMemebers.Contains(femElement.IdNode1))
                                    {
                                        supportedMemebers.Add(femElement.IdNode1);
                                    }
                                    if (!supportedMemebers.Contains(femElement.IdNode2))
                                    {
                                        supportedMemebers.Add(femElement.IdNode2);
                                    }
                                    if (femElement.IsQuad4 && !supportedMemebers.Contains(femElement.IdNode3))
                                    {
                                        supportedMemebers.Add(femElement.IdNode3);
                                    }
                                }

                                IList<IPoint3D> nodeShear = new List<IPoint3D>();

                                // create node shear
                                var nodeLoc = basePlate.LCS.Origin.Add(new Vector3D(0, 0, -0.01)); // under the plate
                                
                                // note: add X to the direction to the center because full pinned supports causes instability
                                var toCenter = (basePlate.LCS as Matrix44).AxisX * -0.5;
                                // The offset toward the centre is applied like the offset applied
                                // to the origin above.
                                nodeLoc = nodeLoc.Add(toCenter);

                                // The code relies on AddNodeGenerated putting the node into
                                // nodeShear, since nodeShear[0] is read right after.
                                AddNodeGenerated(nodeLoc, analysisModel.Nodes, nodeShear);
                                
                                // mark the base plate node for the shear
                                var nodeBase = nodeShear[0] as Node;
                                // The coordinate system has the plate axes with its origin at the
                                // shear node. Its returned id marks both the shear node and the
                                // supported nodes below.
                                var cooridinateGroupID = BasePlateCoord(new Matrix44(basePlate.LCS) { Origin = nodeShear[0] }, nodeShear[0], analysisModel);
                                nodeBase.McID = cooridinateGroupID;


                                IList<Node> nodes = new List<Node>(supportedMemebers.Count);
                                foreach (var nodeId in supportedMemebers)
                                {
                                    IPoint3D point3DRef = null;
                                    // Ids not present in MapedNodes are skipped silently.
                                    if (analysisModel.MapedNodes.TryGetValue(nodeId, out point3DRef))
                                    {
                                        var node = point3DRef as Node;
                                        node.McID = cooridinateGroupID;
                                        nodes.Add(node);
                                        // Supported nodes are collected in the shared
                                        // supportedPointsFreeZ field for use elsewhere in the
                                        // class.
                                        supportedPointsFreeZ.Add(node);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the anchor grid's plate against all base plates of the connection through
        /// IsInsideBlock.
        /// </summary>
        private bool IsPositiveOffset(IConnectionModel connectionModel, IAnchorGrid anchorGrid)
        {
            var plates = AnalysisModelCreatorOperations.GetBasePlates(connectionModel);
            return IsInsideBlock(plates, anchorGrid);
        }

        /// <summary>
        /// Decides per anchor grid whether its base plate is its own subsoil (plate inside block)
        /// or sits on a subsoil member. That member is cut from the block surface around the plate,
        /// created once per block and surface, and registered in regs, itemPlates and MapSubsoil.
        /// The block-to-member map is then copied into MapCrtBlock.
        /// </summary>
        private void AddSubsoilRegions(IAnalysisModel analysisModel,
            IConnectionModel connectionModel,
            IDictionary<IMember2D, double> regs,
            IDictionary<int, IList<IMember2D>> itemPlates)
        {
            
            // Maps blockSubsoilId to the created member id, so grids on the same block surface
            // reuse one subsoil member.
            Dictionary<int, int> subsoil = new Dictionary<int, int>();

            int maxIdPlate = AnalysisModelCreatorOperations.GetMaxUidPlates(connectionModel);
            
            var platesBlock = AnalysisModelCreatorOperations.GetBasePlates(connectionModel);
            // With no base plates on blocks, the method returns before anything is mapped, and
            // MapCrtBlock keeps its previous contents.
            if (platesBlock != null && platesBlock.Count == 0)
            {
                // Attention base plate without concreteblock
                return;
            }
        
            var sameBlock = platesBlock.FirstOrDefault().Value.UniqueId;
            // True when every entry carries the first entry's plate UniqueId; it selects the cut
            // offset below.
            var moreConcreteBlocks =  platesBlock.All(x => x.Value.UniqueId == sameBlock);

            foreach (var anchorGrid in connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>())
            {
                var basePlate = AnalysisModelCreatorOperations.AnchorBasePlateFoundation(anchorGrid);
                if (basePlate != null)
                {
                   

                    // Packs block and surface into one key, e.g. block 7 and surface 3 give 7003.
                    // This is distinct per pair while surface ids stay below 1000.
                    var blockSubsoilId = anchorGrid.ConcreteBlock.UniqueId * 1000 + anchorGrid.ConcreteBlockSurfaceId;
                    if (IsInsideBlock(platesBlock, anchorGrid))
                    {
                        AddSubsoilMap(analysisModel, basePlate.UniqueId, basePlate.UniqueId);
                    }
                    else
                    {
                        int idMem2D;
                        if (subsoil.TryGetValue(blockSubsoilId, out idMem2D))
                        {
                            AddSubsoilMap(analysisModel, anchorGrid.BasePlate.UniqueId, idMem2D);
                        }
                        else
                        {
                            // Shifting by the largest plate uid keeps subsoil ids above every
                            // plate UniqueId whenever blockSubsoilId is positive, e.g. 12 + 7003 =
                            // 7015.
                            var id = maxIdPlate + blockSubsoilId;
                            IMember2D members2D = new Member2D();
                            members2D.Id = id;
                            members2D.Name = anchorGrid.BasePlate.Name;
                            double maxSize = double.NaN;
                            // Offset for cutting the block: the block outline length times 100 in
                            // the first case, otherwise five times the minimum mesh size.
                            if (moreConcreteBlocks && platesBlock.Count > 1)
                            {
                                var outlineBlock = GeometryTools.ConvertTo2D(anchorGrid.ConcreteBlock?.Geometry?.Outline, basePlate.LCS);
                                maxSize = outlineBlock.Length * 100;
                            }
                            else
                            {
                                maxSize = meshSetup.MinSize * 5;
                            }
                            var cutRegion = CutRegion(anchorGrid.ConcreteBlock.GetConcretePolylineAccordingSurface(anchorGrid.ConcreteBlockSurfaceId), basePlate, maxSize);

                            // A null cut creates no member and records nothing in subsoil, so a
                            // later grid on the same surface tries again.
                            if (cutRegion != null)
                            {
                                AddSubsoilMap(analysisModel, anchorGrid.BasePlate.UniqueId, members2D.Id);

                                IElement2D element2D = new Element2D();
                                element2D.Id = id;
                                element2D.Thickness = 0;
                                element2D.GeometricRegion = cutRegion;
                                
                                // Registers an isotropic material for the plate material at zero
                                // thickness, matching the element above.
                                AddMaterialIsoThickness(analysisModel, anchorGrid.BasePlate.Material, element2D.Thickness);
                                element2D.Material = anchorGrid.BasePlate.Material;


                                // The subsoil region takes the base plate axes as its own.
                                var matrixBase = (anchorGrid.BasePlate.LCS as Matrix44);
                                (element2D.GeometricRegion as Region3D).LCS = new CoordSystemByVector(matrixBase.AxisX, matrixBase.AxisY, matrixBase.AxisZ);

                                members2D.Elements2D.Add(element2D);

                                // Mesh density defaults to half the maximum mesh size, but reuses
                                // the density already registered for a member whose Id equals the
                                // plate UniqueId.
                                double maxDens = 0.5 * meshSetup.MaxSize;
                                if (regs.ToDictionary(b => b.Key.Id, b => b.Value).TryGetValue(basePlate.UniqueId, out var value))
                                {
                                    maxDens = value;
                                }

                                regs.Add(members2D, maxDens);
                                if (itemPlates != null)
                                {
                                    // 2D member
                                    var lsID = new List<IMember2D>(1);
                                    lsID.Add(members2D);
                                    itemPlates.Add(id, lsID);
                                }

                                subsoil.Add(blockSubsoilId, members2D.Id);
                            }
                        }
                    }
                    
                }
            }

            // MapCrtBlock is cleared and refilled, so it reflects only this call's block-to-member
            // pairs.
            if (analysisModel != null)
            {
                analysisModel.MapCrtBlock.Clear();
                foreach (var item in subsoil)
                {
                    analysisModel.MapCrtBlock.Add(item);
                }
            }
        }
        
        /// <summary>
        /// Brings the block polyline and plate outline into plate 2D coordinates and grows the
        /// plate outline by offset with mitred corners. It intersects that with the block polygon
        /// and turns the first resulting polygon back into a 3D region; null when they do not
        /// overlap.
        /// </summary>
        public static IRegion3D CutRegion(IPolyLine3D concretePolyline, IPlate basePlate, double offset)
        {
            var concretePl2D = GeometryTools.ConvertTo2D(concretePolyline, basePlate.LCS);
            var plateOutline2D = GeometryTools.ConvertTo2D(basePlate.Geometry.Outline, basePlate.LCS);

            var pols = new OffsetController(5, 1e8, false).BuildOffset(plateOutline2D, offset, JoinType.jtMiter, EndType.etOpenSquare, 0, false, 5);
            var cc = new ClipperController(5, 1e8, false);
            cc.Clear();
            cc.Add(concretePl2D, PolyType.ptSubject);
            cc.Add(pols, PolyType.ptClip);
            
            var regi = cc.Intersection();
            if (regi != null && regi.Any())
            {
                // Zeroing local X and Y leaves only the block's local height. For example, (0.2,
                // 0.1, -0.05) becomes (0, 0, -0.05), so the region's origin lies on the block
                // surface straight along the plate's local Z from the plate origin.
                var p = basePlate.LCS.TransformToLCS(concretePolyline.Segments.FirstOrDefault().StartPoint);
                p.X = p.Y = 0;
                var mat = new Matrix44(basePlate.LCS.TransformToGCS(p), basePlate.LCS.AxisX, basePlate.LCS.AxisY, basePlate.LCS.AxisZ);
                // When the intersection yields several polygons, only the first becomes the
                // region.
                var pl = regi.FirstOrDefault().Outline.ConvertTo3D(mat);
                return new Region3D { Outline = pl };
            }


            return null;
        }


        /// <summary>
        /// Keeps one MaterialIso per material and thickness in mapMaterialsThickness and appends
        /// each newly made one to the model's MaterialsIso. Repeat calls with the same pair add
        /// nothing. The model must be an AnalysisModelK2, or the as-cast gives null and the Add
        /// throws.
        /// </summary>
        private void AddMaterialIsoThickness(IAnalysisModel analysisModel, IMaterial material, double thickness)
        {
            if (analysisModel != null)
            {
                IDictionary<double, MaterialIso> thicksOfMaterial;
                if (!mapMaterialsThickness.TryGetValue(material, out thicksOfMaterial))
                {
                    thicksOfMaterial = new Dictionary<double, MaterialIso>();
                    var matIso = CreateMatIso(material);
                    thicksOfMaterial.Add(thickness, matIso);
                    mapMaterialsThickness.Add(material, thicksOfMaterial);
                    (analysisModel as AnalysisModelK2).MaterialsIso.Add(matIso);
                }
                else
                {
                    if (!thicksOfMaterial.ContainsKey(thickness))
                    {
                        var matIso = CreateMatIso(material);
                        thicksOfMaterial.Add(thickness, matIso);
                        (analysisModel as AnalysisModelK2).MaterialsIso.Add(matIso);
                    }
                }
            }
        }

        
        /// <summary>
        /// Projects every plate outline point onto the plane through the first three points of the
        /// block surface polyline. It returns false as soon as one projection is outside the
        /// polyline. Otherwise, and also when the plate or block is null, the result is whether
        /// platesBlock has entries.
        /// </summary>
        private bool IsInsideBlock(IDictionary<IPlate, IConcreteBlock> platesBlock, IAnchorGrid anchorGrid)
        {
            var basePlate = AnalysisModelCreatorOperations.AnchorBasePlateFoundation(anchorGrid);
            var concreteBlock = anchorGrid.ConcreteBlock;

            if (basePlate != null && concreteBlock != null)
            {
                var basePlatePoints = GeomOperation.GetPolylinePoints(basePlate.Geometry.Outline);
                var blockTopOutline = concreteBlock.GetConcretePolylineAccordingSurface(anchorGrid.ConcreteBlockSurfaceId);

                foreach (var basePlatePoint in basePlatePoints)
                {
                    IPoint3D projPoint = null;
                    // With a single segment, no plane can be formed, so the point is tested
                    // unprojected.
                    if (blockTopOutline.Segments.Count() > 1)
                    {
                        projPoint = GeomOperationTriangle3D.GetProjectPointToPlane(basePlatePoint,
                                       blockTopOutline.Segments.ElementAt(0).StartPoint,
                                       blockTopOutline.Segments.ElementAt(0).EndPoint,
                                       blockTopOutline.Segments.ElementAt(1).EndPoint);
                    }
                    else
                    {
                        // a concrete plane shared
                        projPoint = new Point3D(basePlatePoint);
                    }

                    // Only an Out result rejects; points on the boundary within the tolerances
                    // count as inside.
                    if (blockTopOutline.IsPointOn(projPoint, 0.001, 0.0001, false) == IntersectionResults.Out)
                    {
                        return false;
                    }
                }
            }


            return platesBlock.Any();
        }

        /// <summary>
        /// Appends a member id to the plate's subsoil list without duplicates, creating the list on
        /// first use; nothing happens when the model is null.
        /// </summary>
        private void AddSubsoilMap(IAnalysisModel analysisModel, int basePlateUniqueId, int structMemberId)
        {
            if (analysisModel != null)
            {
                //--Map id subsoil
                IList<int> items = null;
                if (analysisModel.MapSubsoil.TryGetValue(basePlateUniqueId, out items))
                {

                    //--no add nulify item or item is roll
                    if (!items.Contains(structMemberId))
                    {
                        items.Add(structMemberId);// plate ID-item.Uid
                    }
                }
                else
                {
                    items = new List<int> { structMemberId };
                    if (analysisModel != null)
                    {
                        analysisModel.MapSubsoil.Add(basePlateUniqueId, items);
                    }
                }
            }
        }

    }
}
