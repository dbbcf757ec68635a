namespace Pelvilor.Common
{
    public partial class SideRailsGeometry
    {
        /// <summary>
        /// Moves the wall's loading height to value (within the row limits) and returns the height
        /// the rows then give.
        /// </summary>
        public double SetLoadingHeight(double value)
        {
            WallLoadingHeightSubGeometry.SetLoadingHeight(value);
            return WallLoadingHeight;
        }
    }
}
