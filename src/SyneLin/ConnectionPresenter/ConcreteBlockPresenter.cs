/*
 * Draws a concrete block as a plate and adds a numbered label for each block surface. Each label
 * is placed at the origin of that surface's selected LCS, and when custom labels are turned off no
 * list is built at all.
 */
using CI.Geometry3D;
using CI.GraphicModel.Strategy.RegionStrategy;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace SyneLin.ConnectionPresenter
{
    public class ConcreteBlockPresenter : PlatePresenter
    {
        private readonly IConcreteBlock concreteBlock;

        public ConcreteBlockPresenter(IConnectionPresenterSetup connectionPresentSetup, IPlate plate,
            IConcreteBlock concreteBlock, bool selectable = true
        )
            : base(connectionPresentSetup, plate, selectable)
        {
            this.concreteBlock = concreteBlock;
        }

        public override IList<ElementLabel> CustomLabels
        {
            get
            {
                // Null, not an empty list, signals that no labels are shown.
                if (!DrawCustomLabels)
                {
                    return null;
                }

                var labels = new List<ElementLabel>();

                // Surfaces are indexed from 1 to the count inclusive, so three surfaces give
                // "[1]", "[2]" and "[3]". A count of 0 returns an empty list.
                for (int i = 1; i <= concreteBlock.GetSurfaceCount(); i++)
                {
                    var mat = concreteBlock.GetSelectedSurfaceLCS(i);
                    labels.Add(new ElementLabel()
                    {
                        Name = $"[{i}]",
                        Position = mat.Origin
                    });
                }

                return labels;
            }

        }

    }
}
