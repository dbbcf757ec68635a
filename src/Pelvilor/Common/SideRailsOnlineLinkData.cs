using Prism.Events;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using System;
using System.Threading;
using System.Windows.Media;

namespace Pelvilor.Common
{
	public class SideRailsOnlineLinkData : System.ComponentModel.INotifyPropertyChanged
	{
		private WallCladdingType claddingType;

		private double claddingWeight;

		private double distanceToSideRails;

		private bool geometryHasErrors;

		private static int _idCounter;

		private TalvedexSystem talvedexSystem;

		private double span;

		private double wallLoadingHeight;

		private WindLoad windData;

		private double windPressure;

		private double windUplift;

		private SideRailsGeometry geometry;

		private Pelvilor.DataModel.CombinationsAndLoadCases combinationsAndLoadCases;

		[NonSerialized]
		private System.ComponentModel.PropertyChangedEventHandler propertyChanged;

		public WallCladdingType CladdingType
		{
			get
			{
				return this.claddingType;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.claddingType == value)
				{
					return;
				}
				this.claddingType = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(CladdingType)));
			}
		}

		public double CladdingWeight
		{
			get
			{
				return this.claddingWeight;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.claddingWeight == value)
				{
					return;
				}
				this.claddingWeight = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(CladdingWeight)));
			}
		}

		public double DistanceToSideRails
		{
			get
			{
				return this.distanceToSideRails;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.distanceToSideRails == value)
				{
					return;
				}
				this.distanceToSideRails = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(DistanceToSideRails)));
			}
		}

		public EventBus EventBus
		{
			get;
		}

		public bool GeometryHasErrors
		{
			get
			{
				return this.geometryHasErrors;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.geometryHasErrors == value)
				{
					return;
				}
				this.geometryHasErrors = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(GeometryHasErrors)));
			}
		}

		public int LinkId
		{
			get;
		}

		public TalvedexSystem TalvedexSystem
		{
			get
			{
				return this.talvedexSystem;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.talvedexSystem == value)
				{
					return;
				}
				this.talvedexSystem = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(TalvedexSystem)));
			}
		}

		public double Span
		{
			get
			{
				return this.span;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.span == value)
				{
					return;
				}
				this.span = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Span)));
			}
		}

		public double WallLoadingHeight
		{
			get
			{
				return this.wallLoadingHeight;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.wallLoadingHeight == value)
				{
					return;
				}
				this.wallLoadingHeight = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(WallLoadingHeight)));
			}
		}

		public WindLoad WindData
		{
			get
			{
				return this.windData;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (object.Equals(this.windData, value))
				{
					return;
				}
				this.windData = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(WindData)));
			}
		}

		public double WindPressure
		{
			get
			{
				return this.windPressure;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.windPressure == value)
				{
					return;
				}
				this.windPressure = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(WindPressure)));
			}
		}

		public double WindUplift
		{
			get
			{
				return this.windUplift;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (this.windUplift == value)
				{
					return;
				}
				this.windUplift = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(WindUplift)));
			}
		}

		public SideRailsGeometry Geometry
		{
			get
			{
				return this.geometry;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (object.Equals(this.geometry, value))
				{
					return;
				}
				this.geometry = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Geometry)));
			}
		}

		public CombinationsAndLoadCases CombinationsAndLoadCases
		{
			get
			{
				return this.combinationsAndLoadCases;
			}
			set
			{
				SideRailsOnlineLinkData sideRailsOnlineLinkDatum = this;
				if (object.Equals(this.combinationsAndLoadCases, value))
				{
					return;
				}
				this.combinationsAndLoadCases = value;
				sideRailsOnlineLinkDatum.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(CombinationsAndLoadCases)));
			}
		}

		public SideRailsEavesBeamProjectItem ProjectItem
		{
			get;
			set;
		}

		public SideRailsOnlineLinkData(IEventAggregator eventAggregator)
		{
			this.LinkId = _idCounter++;
			this.EventBus = new EventBus(eventAggregator);
		}

		public Color GetLinkColor()
		{
			return ColorTools.FromHSL((byte)((this.LinkId * 77 + 198) % 360), 100, 90);
		}

		[System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "4.1.0.0"), System.Diagnostics.DebuggerNonUserCode]
		protected void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs eventArgs)
		{
			System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChanged;
			if (propertyChangedEventHandler != null)
			{
				propertyChangedEventHandler(this, eventArgs);
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged{add
{
	System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChanged;
	System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler2;
	do
	{
		propertyChangedEventHandler2 = propertyChangedEventHandler;
		System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
		propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.propertyChanged, value2, propertyChangedEventHandler2);
	}
	while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
}

remove
{
	System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChanged;
	System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler2;
	do
	{
		propertyChangedEventHandler2 = propertyChangedEventHandler;
		System.ComponentModel.PropertyChangedEventHandler value2 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
		propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.propertyChanged, value2, propertyChangedEventHandler2);
	}
	while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
}
}
	}
}
