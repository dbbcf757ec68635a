namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class NavigatorItemViewModel
    {
        /// <summary>
        /// Whether the page's part is checked for printing when the page is made (the BR screen).
        /// </summary>
        public bool PrintChecked { get; set; }

        /// <summary>
        /// Whether the page is shown as a sub-caption of the one before it (the BR wall pages).
        /// </summary>
        public bool SubCaption { get; set; }
    }
}
