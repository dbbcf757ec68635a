/*
 * View model for a report view. It holds the document address, the callback that rebuilds the
 * document, a date, a note, print header and footer texts, and a settings-button flag. Every
 * setter raises a change notification only when the new value differs.
 */
using System;
using Pelvilor.Common.Report;

namespace Pelvilor.Common
{
	
	
	public sealed class ReportViewModel : MyToolkit.Model.ObservableObject
	{
		private Uri document;

		/// <summary>
		/// Takes a date, a report action type and a callback that receives a string; ReportView
		/// hands it to the browser control together with Document.
		/// </summary>
		private Action<DateTime, Pelvilor.Common.Report.ReportBuilderBase.ReportActionType, Action<string>> regenerateDocument;

		public Action<DateTime, Pelvilor.Common.Report.ReportBuilderBase.ReportActionType,Action<string>> RegenerateDocument
		{
            get { return this.regenerateDocument; }
            set
            {
                // Delegates are compared by target and method list, so assigning the same delegate
                // again raises nothing.
                if (object.Equals(this.regenerateDocument, value))
                    return;
                this.regenerateDocument = value;
                this.RaisePropertyChanged(nameof(RegenerateDocument));
            }
        }

        private DateTime date;

        public DateTime Date
        {
            get { return this.date; }
            set
            {
                // DateTime comparison includes the time of day, so changing only the time still
                // raises Date.
                if (value != this.date)
                {
                    this.date = value;
                    this.RaisePropertyChanged(nameof(Date));
                }
            }
		}

		private string currentNote;
		public string CurrentNote
		{
			get { return this.currentNote; }
			set
			{
				// String inequality compares contents, not references.
				if (value != this.currentNote)
				{
					this.currentNote = value;
					this.RaisePropertyChanged("CurrentNote");
				}
			}
		}

		/// <summary>
		/// Gets or sets the document.
		/// </summary>
		/// <value>The document.</value>
		public Uri Document
		{
			get { return this.document; }
			set
			{
				// Uri overloads != to compare by value, so an equal address given as a new Uri
				// instance raises no notification.
				if (value != this.document)
				{
					this.document = value;
					this.RaisePropertyChanged("Document");
				}
			}
		}

		private string printFooter;

		/// <summary>
		/// Gets or sets the print footer.
		/// </summary>
		/// <value>The print footer.</value>
		public string PrintFooter
		{
			get { return this.printFooter; }
			set
			{
				if (value != this.printFooter)
				{
					this.printFooter = value;
					this.RaisePropertyChanged("PrintFooter");
				}
			}
		}

		private string printHeader;

		/// <summary>
		/// Gets or sets the print header.
		/// </summary>
		/// <value>The print header.</value>
		public string PrintHeader
		{
			get { return this.printHeader; }
			set
			{
				if (value != this.printHeader)
				{
					this.printHeader = value;
					this.RaisePropertyChanged("PrintHeader");
				}
			}
		}

		private bool showSettingsButtom;

		/// <summary>
		/// Whether the report window shows its settings button.
		/// </summary>
		public bool ShowSettingsButtom
		{
			get { return this.showSettingsButtom; }
			set
			{
				if (value != this.showSettingsButtom)
				{
					this.showSettingsButtom = value;
					this.RaisePropertyChanged("ShowSettingsButtom");
				}
			}
		}

		
	}
}
