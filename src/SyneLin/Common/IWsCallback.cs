/*
 * Callback contract for reporting exceptions, progress percentages with optional iteration text
 * and headers, and for signalling cancellation through an event.
 */
using System;

namespace SyneLin.Common {
    public interface IWsCallback {
        void RaiseException(string function, Exception exception);
        void RaiseProgress(double percent, string message);
        void RaiseProgress(double percent, string message, string iteration);
        void RaiseHeader(String header);
        event EventHandler CancellationEvent;
    }
}
