/*
 * Holds the text and flags shown on a report image: three profile labels, length, load width,
 * legend, material, two visibilities and a reinforcement flag.
 */
using System.Windows;

namespace Pelvilor.SideRails.Services.Report
{
    public class SameSpanImageViewModel
    {
        public string Profile1 { get; set; }
        public string Profile2 { get; set; }
        public string Profile3 { get; set; }
        public string Length { get; set; }
        public string LoadWidth { get; set; }
        public string Legend { get; set; }
        public string Material { get; set; }

        /// <summary>
        /// The setters are internal, so only this assembly can change the two visibilities.
        /// </summary>
        public Visibility CheckSectionsVisibility { get; internal set; }

        public Visibility LoadWidthVisibility { get; internal set; }

        public bool IsReinforcement { get; set; }
    }
}
