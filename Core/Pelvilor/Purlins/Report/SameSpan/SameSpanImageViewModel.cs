namespace Pelvilor.Purlins.Report.SameSpan
{
    /// <summary>
    /// The texts of the same-span report's pictures: span, material, load width and length lines,
    /// the profile names under and beside the picture, and whether a double apex profile is reinforced.
    /// </summary>
    public class SameSpanImageViewModel
    {
        public string SpanText { get; set; }

        public string FyText { get; set; }

        public string WidthLoadText { get; set; }

        public string LengthText { get; set; }

        public string FirstPictureNamePicture { get; set; }

        public string FirstPictureNameText { get; set; }

        public string ZpicturePicturen { get; set; }

        public bool HasDoubleApexProfileReinforced { get; set; }
    }
}
