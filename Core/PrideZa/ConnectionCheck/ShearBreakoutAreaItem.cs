namespace PrideZa.ConnectionCheck
{
    /// <summary>
    /// An anchor of a shear breakout cone.
    /// </summary>
    public class ShearBreakoutAreaItem
    {
        public ShearBreakoutAreaItem(AnchorGeometry anchorGeometry)
        {
            AnchorGeometry = anchorGeometry;
        }

        public AnchorGeometry AnchorGeometry { get; }
    }
}
