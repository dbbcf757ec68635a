/*
 * Gives blocking versions of the asynchronous seat calls. Each call starts the async method with
 * Task.Run and then blocks on the result, with no way to cancel it. A failed status query is
 * logged and rethrown. A failed reservation can either propagate or be turned into a message
 * string.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.WindowsTools.Serilog;

namespace PrideZa.License.Seat;

public static class ISeatStatusProviderExtension
{
    private static readonly IIdeaLogger Logger = IdeaLogManager.GetLogger<IdeaLogger>();

    public static ISeatStatus GetSeatStatus(this ISeatStatusProvider seatStatusProvider,
        Auth.EmbeddedOperationMode signInMode = Auth.EmbeddedOperationMode.StandaloneMode)
    {
            try
            {
                // Reading Result blocks until the call finishes, and a failure surfaces as an
                // AggregateException wrapping the original error.
                return Task.Run(async () =>
                    await seatStatusProvider.GetSeatStatusAsync(signInMode, CancellationToken.None)).Result;
            }
            catch (Exception e)
            {
                Logger.LogError($"Call to {nameof(ISeatStatusProviderExtension.GetSeatStatus)} failed with an error. {e}",
                    null);
                // The bare throw rethrows the same exception after logging and keeps its stack
                // trace.
                throw;
            }         
        }

    public static void EnsureSeatReserved(this ISeatStatusProvider seatStatusProvider, FeatureId[] checkedFeatures)
    {
        Task reserveTask = Task.Run(async () =>
                    await seatStatusProvider.ReserveSeatAsync(checkedFeatures, CancellationToken.None));

        // Wait blocks the caller, and any reservation failure is thrown from here as an
        // AggregateException.
        reserveTask.Wait();
    }
    
    public static string? GetSeatReservationErrorMessage(this ISeatStatusProvider seatStatusProvider)
    {
        try
        {
            // Passes null as the feature list. Success returns null, and any exception is turned
            // into text holding its message and full stack trace.
            seatStatusProvider.EnsureSeatReserved(null);
            return null;
        }
        catch (Exception e)
        {
            return ExceptionFormatter.ToMessageAndCompleteStacktrace(e);
        }
    }
}
