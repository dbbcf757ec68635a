/*
 * Base for long-running work. It holds a cancellation token and an optional progress sink, and
 * turns a step count into a percentage of MaxProgress.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Pelvilor.CalcController
{
	public abstract class ProgressImpl
	{
		#region Fields

		private CancellationToken _cancellationToken;
		private IProgress<ProgressChangedEventArgs> _progress;
		private int _maxProgress;

		#endregion Fields

		#region Constructors

		protected ProgressImpl() { }

		protected ProgressImpl(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress)
		{
			this.Progress = progress;
			this.CancellationToken = ct;
		}

		#endregion Constructors

		#region Properties

		protected CancellationToken CancellationToken
		{
			get { return _cancellationToken; }
			private set { _cancellationToken = value; }
		}

		protected int MaxProgress
		{
			get { return _maxProgress; }
			set { _maxProgress = value; }
		}

		protected IProgress<ProgressChangedEventArgs> Progress
		{
			get { return _progress; }
			private set { _progress = value; }
		}

		#endregion Properties

		#region Methods

		protected void ReportProgress(int progress, object userState = null)
		{
			if (this.Progress == null) return;
			// Scales the step to percent and truncates it. For example, with MaxProgress 40, step
			// 10 gives 10*100.0/40 = 25. MaxProgress must hold the total step count before the
			// first report.
			this.Progress.Report(new ProgressChangedEventArgs((int)(progress * 100.0 / MaxProgress), userState));
		}

		/// <summary>
		/// Lets an instance made with the parameterless constructor get its token and sink later.
		/// </summary>
		protected void SetProgress(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress)
		{
			this.Progress = progress;
			this.CancellationToken = ct;
		}

		#endregion Methods
	}
}
