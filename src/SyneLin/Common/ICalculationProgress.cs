/*
 * Declares a progress callback that adds calculation events to IWsCallback, plus a read-only flag
 * telling whether an object is deletable.
 */
namespace SyneLin.Common {
    public interface ICalculationProgress:IWsCallback {
        void RaiseMessage(string message);
        void RaiseFinishCalculation();
        void RaiseCancelling();
        void RaiseShowDialog();
    }

    public interface IDeletable {
        bool IsDeletable { get;}
    }
}
