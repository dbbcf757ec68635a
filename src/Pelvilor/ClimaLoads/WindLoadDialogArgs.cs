/*
 * Property bag passed when a wind load dialog is opened. It carries the calling view, the WindLoad
 * model, the country code, the roof angle and the project item, plus several boolean options and a
 * default Wsup value.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.ClimaLoads
{
    public class WindLoadDialogArgs
    {
        public ViewState CallingModule { get; set; }
        public WindLoad Model { get; set; }
        public CountryCode CountryCode { get; set; }
        public double RoofAngle { get; set; }
        public IProjectItem ProjectItem { get; set; }
        public bool OpenFromModuleSameSpanBothApply { get; set; }
        public bool AllowCpeEdit { get; set; }
        public bool AllowWindCoefficientEdit { get; set; }
        public bool AllowWsupEdit { get; set; }
        public double DefaultWsup { get; set; }
    }
}
