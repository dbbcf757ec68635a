using CI.GraphicModel;
using CI.PresentationStrategy;

namespace GALVENO.Presenter.Region
{
    public abstract class RegionsPresenterBase
    {
        protected IDrawEntity BuildRegions(IDrawStrategy drawStrategy, IDrawStrategyData strategyData)
        {
            // Returns null without a strategy. Otherwise it always returns an entity, which is
            // empty when RegionCount is zero.
            if (drawStrategy == null)
                return null;

            //Each presenter can have multiple regions based on the element.
            //Each region gets retrieved from in the draw strategy
            //Together all the region from the particular presenter forms the Draw entity represented by CompositeDrawEntity

            IDrawEntity drawEntity = new DrawEntity();
            for (int index = 0, count = RegionCount; index < count; index++)
            {
                // Set before each BuildDrawElement call, so members read during the build see the
                // current region. RegionCount is read once before the loop, and each region is
                // added as returned, even when it is null.
                CurrentRegionIndex = index;
                IDrawEntity region = drawStrategy.BuildDrawElement(strategyData);

                drawEntity.Add(region);
            }
            return drawEntity;
        }

        protected abstract int RegionCount { get; }

        protected int CurrentRegionIndex { get; private set; }
    }
}
