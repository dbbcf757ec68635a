/*
 * Resolves every registered IAppShutdownParticipant from the service provider and awaits each
 * one's OnAppExitAsync in turn, logging debug lines before and after each call. Participants run
 * one after another in the order the provider returns them, so a slow participant delays the ones
 * after it.
 */
namespace PrideZa.ApplicationBase.AppShutdown;

using PrideZa.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

internal static class AppShutdownParticipantsHander
{
	private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.wpfappbase.appshutdownhandler");

	public static async Task InvokeOnAppExitOnAllAppShutdownParticipants(Application application, IServiceProvider serviceProvider)
	{
		IEnumerable<IAppShutdownParticipant>? participants = serviceProvider.GetServices<IAppShutdownParticipant>();

		foreach (IAppShutdownParticipant? participant in participants)
		{
			// A participant that throws is logged as a warning and the exception is swallowed, so
			// the remaining participants still get their exit call.
			try
			{
				ideaLogger.LogDebug("Invoking shutdown of {Type}", participant.GetType().Name);
				await participant.OnAppExitAsync(application);
				ideaLogger.LogDebug("The {Type} has been shut down successfully", participant.GetType().Name);
			}
			catch (Exception exception)
			{
				ideaLogger.LogWarning("The {Type} has failed to shut down", exception, participant.GetType().Name);
			}
		}
	}
}
