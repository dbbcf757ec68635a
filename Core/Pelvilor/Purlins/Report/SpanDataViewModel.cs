namespace Pelvilor.Purlins.Report
{
    /// <summary>
    /// The texts of a purlin report's span data picture: its captions and profile name
    /// (CommonData), the material line, and which parts the picture leaves out.
    /// </summary>
    public class SpanDataViewModel
    {
        public SpanDataCaptions CommonData { get; } = new SpanDataCaptions();

        public string Material { get; set; }

        public bool UpOnly { get; set; }

        public bool SnowDriftsHidden { get; set; }

        public bool PlacementHidden { get; set; }
    }

    public class SpanDataCaptions
    {
        public string Caption { get; set; }

        public string AdditionalCaption { get; set; }

        public string ProfileA { get; set; }
    }
}
