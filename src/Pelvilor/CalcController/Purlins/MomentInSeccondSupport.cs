/*
 * Holds a pair of moment values, MyD and MyU, which only code inside this assembly can set.
 */
namespace Pelvilor.CalcController.Purlins
{
    public class MomentInSeccondSupport
    {
        public MomentInSeccondSupport()
        {
        }

        public double MyD { get; internal set; }
        public double MyU { get; internal set; }
    }
}
