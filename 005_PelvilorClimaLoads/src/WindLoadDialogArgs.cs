using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.ClimaLoads
{
    /// <summary>
    /// Input bag for the wind dialog. RoofAngle and Model are passed on without any check.
    /// </summary>
    public class WindLoadDialogArgs
    {
        public ViewState CallingModule { get; set; }
        public WindLoad Model { get; set; }
        public CountryCode CountryCode { get; set; }
        public double RoofAngle { get; set; }
    }
}
