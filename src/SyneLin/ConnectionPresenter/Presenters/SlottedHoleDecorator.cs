/*
 * Draws a plate with its slotted holes cut out by wrapping another plate presenter.
 * PrepareDrawEntity finds the fastener grids attached to the plate and subtracts one oval per
 * slotted hole from the plate outline in the plate's 2D plane. It then places the cut shape on the
 * plate, lets the wrapped presenter build the entity, and puts the original geometry back.
 * Associated entities come straight from the wrapped presenter.
 */
using CI.DataModel;
using CI.EyeshotAdapter;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.GraphicEntities;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.PresentationStrategy;
using GALVENO.Presenter;
using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using SyneLin.ConnectionPresenter.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;


namespace SyneLin.ConnectionPresenter.Presenters
{
    /// <summary>
    /// Decorator of plate presenter which cuts slotted holes into the plate
    /// </summary>
    public class SlottedHoleDecorator : IPresenter
    {
        /// <summary>
        /// Grids are only used when one of their connected parts is this plate, matched by
        /// UniqueId.
        /// </summary>
        private List<IFastenerGrid> myFasteners;
        private PlatePresenter myPlatePresenter;

        public SlottedHoleDecorator(PlatePresenter platePresenter, List<IFastenerGrid> fasteners)
        {
            myFasteners = fasteners;
            myPlatePresenter = platePresenter;
        }

        #region IPresenter Members

        public IModelItem DataElement
        {
            get { return myPlatePresenter.DataElement; }
            set { myPlatePresenter.DataElement = value; }
        }

        public IDrawEntity PrepareDrawEntity()
        {
            IPlate plate = this.DataElement as IPlate;
            // The uncut geometry is saved so the plate model holds the cut shape only while the
            // wrapped presenter builds its entity.
            var geometry = plate.Geometry;

            var clipper = new ClipperController(5.0, 100000000, false);
            // Clipping is done in 2D, so the plate outline is expressed in the plate's own LCS.
            // The holes are later moved into that same plane.
            var plateGeometry2D = plate.Geometry.ConvertTo2D(plate.LCS);
            clipper.Add(plateGeometry2D, ClipperLib.PolyType.ptSubject);

            bool isChanged = false;
            foreach (var f in myFasteners)
            {
                if (f.ConnectedParts.Any(part => part.Plate.UniqueId == plate.UniqueId))
                {
                    foreach (var fastener in f.Fasteners)
                    {
                        // get rotated top plate hole
                        var slottedhole = fastener.GetSlottedHoleByPlateId(plate.UniqueId);

                        if (slottedhole.IsSlottedHole())
                        {
                            // holePositionInPlate3D (X,Y,Z) in LCS plate
                            var holePositionInPlate3D = f.LCS.TransformToGCS(new Point3D(fastener.PositionInGrid.X,
                                fastener.PositionInGrid.Y, 0));
                            var plateHolePosition = plate.LCS.TransformToLCS(holePositionInPlate3D);

                            // With size factor 2 and bore 18, the first argument is 2*18-18 = 18
                            // and the width is 18.
                            var slotted = new ShapeOval(
                                slottedhole.GetSizeFactorOrDefault() * fastener.Properties.BoreHole - fastener.Properties.BoreHole,
                                fastener.Properties.BoreHole, true);
                            Matrix rotationMatrix = new Matrix();
                            // The hole angle is in radians and Matrix.Rotate takes degrees, so π/2
                            // becomes 90.
                            rotationMatrix.Rotate(slottedhole.GeAngleOrDefault() / Math.PI * 180);
                            Matrix translationMatrix = new Matrix();
                            translationMatrix.Translate(plateHolePosition.X, plateHolePosition.Y);
                            var trans = Region2DTransform.Transform(slotted, ref rotationMatrix);
                            trans = Region2DTransform.Transform(trans, ref translationMatrix);
                            clipper.Add(trans, ClipperLib.PolyType.ptClip);
                            isChanged = true;
                        }
                    }
                }
            }

            // With no slotted hole the clipper is not run, and the plate is drawn with its
            // geometry unchanged.
            if (isChanged)
            {
                var regions = clipper.Difference().ToArray();

                var regFinal = new Region3D();
                foreach (var reg in regions)
                {
                    regFinal.Outline = reg.Outline.ConvertTo3D(plate.LCS);
                    foreach (var op in reg.Openings)
                    {
                        regFinal.AddOpening(op.ConvertTo3D(plate.LCS));
                    }

                    // Only the first region from the difference is used.
                    break;
                }

                plate.ResetGeometry(regFinal);
                myPlatePresenter.DataElement = plate as IModelItem;
            }

            var ent = myPlatePresenter.PrepareDrawEntity();

            // Runs whether or not holes were cut, so the plate model always ends with its saved
            // geometry.
            plate.ResetGeometry(geometry);

            return ent;
        }

        public IList<IDrawEntity> PrepareAssociatedDrawEntities()
        {
            return myPlatePresenter.PrepareAssociatedDrawEntities();
        }
        #endregion
    }
}
