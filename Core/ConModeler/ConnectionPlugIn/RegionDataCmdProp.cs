namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// A library command's polygon property: the region as a path (PolylineHelper).
    /// </summary>
    public class RegionDataCmdProp
    {
        public string Shape { get; set; }
    }
}
