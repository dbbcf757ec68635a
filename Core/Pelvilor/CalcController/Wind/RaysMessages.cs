// Stands in for the program's texts and colours of the wind drawings, which no file here holds:
// each is empty. It decodes nothing.
namespace Pelvilor.CalcController.Wind
{
    internal static class RaysMessages
    {
        internal static string Cpatab => string.Empty;
        internal static string Cpe_1 => string.Empty;
        internal static string Cpen_e => string.Empty;
        internal static string Fnet_sufix => string.Empty;
        internal static string Fp => string.Empty;
        internal static string IIIbayh => string.Empty;
        internal static string IIbayh => string.Empty;
        internal static string IVbayh => string.Empty;
        internal static string Ibayh => string.Empty;
        internal static string LengthB_1_2 => string.Empty;
        internal static string Vbayh => string.Empty;
        internal static string WideD => string.Empty;
        internal static string X => string.Empty;
        internal static string angle => string.Empty;
        internal static string blueColor => string.Empty;
        internal static string bluegreenColor => string.Empty;
        internal static string darkyellowColor => string.Empty;
        internal static string greenColor => string.Empty;
        internal static string hText => string.Empty;
        internal static string htText => string.Empty;
        internal static string hwText => string.Empty;
        internal static string hwqText => string.Empty;
        internal static string hwtext => string.Empty;
        internal static string metr => string.Empty;
        internal static string purpleColor => string.Empty;
        internal static string scanBox => string.Empty;
        internal static string scanBoxInner => string.Empty;
        internal static string scanBoxMiddle => string.Empty;
        internal static string scanBoxSide => string.Empty;
        internal static string sigmaGlobt => string.Empty;
        internal static string size => string.Empty;
        internal static string wbwqText => string.Empty;
    }
}
