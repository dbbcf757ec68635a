/*
 * Runs actions on the dispatcher passed in; Invoke blocks the caller until the action has run and
 * rethrows its exception.
 */
using PrideZa.Diagnostics.Checks;
using System;
using System.Windows.Threading;

namespace PrideZa.ApplicationBase
{
	internal class UIThreadDispatcher : IUIThreadDispatcher
	{
		private Dispatcher dispatcher;

		public UIThreadDispatcher(Dispatcher dispatcher)
		{
			this.dispatcher = dispatcher;
		}

		public void InvokeOnUiThread(Action action)
		{
			this.dispatcher.Invoke(action);
		}
	}
}
