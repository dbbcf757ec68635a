namespace SyneLin.Connections.Model
{
    /// <summary>
    /// An intermittent weld, whose welded pieces make a shorter line than the weld's.
    /// </summary>
    public interface IIntermittentWeld : IOpenWeld
    {
        IWeldGeometry GetIntermittentSegments();
    }
}
