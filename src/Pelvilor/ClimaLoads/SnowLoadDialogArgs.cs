/*
 * Plain property bag carrying the data a snow load dialog is opened with: the calling view, the
 * country code, the SnowLoad model, and numeric and flag inputs. None of these values is validated
 * here.
 */
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;

namespace Pelvilor.ClimaLoads
{
    public class SnowLoadDialogArgs
    {
        public ViewState CallingModule { get; set; }
        public CountryCode CountryCode { get; set; }
        public SnowLoad Model { get; set; }
        public double LoadWidth { get; set; }
        public bool IsSnowLoadAcc2 { get; set; }
        public bool IsSnowLoadAc { get; set; }
        public int BasicSnow { get; set; }
        public double Qdd { get; set; }
        public double Combicoeff { get; set; }
        public bool DoubleBending { get; set; }

    }
}
