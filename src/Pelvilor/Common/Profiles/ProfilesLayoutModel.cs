/*
 * Holds a bay length, a system and an overlap elongation for a profile layout view, and raises
 * PropertyChanged so bindings refresh. OverlapElongation and the two integer percentages,
 * SelsalixElongation and SelsalixElongationLong, are kept in step in both directions. Setting the
 * overlap writes both percentages from GetPercentage, and setting either percentage rebuilds the
 * overlap with GetFromPercentage. Each setter returns early on an unchanged value, which ends the
 * back-and-forth once the values agree. SelsalixLong and SelsalixShort are computed from BayLength
 * and the overlap, so changing either of those announces both.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Common.Profiles
{
	public class ProfilesLayoutModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Each access builds a new array of the values 0 to 40 in steps of 10, each paired with
		/// its percent label.
		/// </summary>
		public static IList<ListItemData> SelsalixElongations => new[]
		{
			new ListItemData(0, "0%"),
			new ListItemData(10, "10% "),
			new ListItemData(20, "20% "),
			new ListItemData(30, "30% "),
			new ListItemData(40, "40% ")
		};

		/// <summary>
		/// Each access builds a new array of the values 0 to 20 in steps of 5.
		/// </summary>
		public static IList<ListItemData> SelsalixElongationsLong => new[]
		{
			new ListItemData(0, "0%"),
			new ListItemData(5, "5%"),
			new ListItemData(10, "10% "),
			new ListItemData(15, "15% "),
			new ListItemData(20, "20% "),
		};

		public event PropertyChangedEventHandler PropertyChanged;

		private double bayLength;
		public double BayLength
		{
			get => this.bayLength;
			set 
			{
				// This is an exact double comparison, so any difference, however small, raises
				// notifications.
				if (this.bayLength == value)
					return;
				this.bayLength = value;
				// Both derived overlaps depend on BayLength, so their bindings must be refreshed
				// as well.
				this.OnPropertyChanged(nameof(SelsalixLong));
				this.OnPropertyChanged(nameof(SelsalixShort));
				this.OnPropertyChanged(nameof(BayLength));
			}

		}

		private TalvedexSystem talvedexSystem;
		public TalvedexSystem TalvedexSystem
		{
			get => this.talvedexSystem;
			set
			{
				if (this.talvedexSystem == value)
					return;
				this.talvedexSystem = value;
                this.OnPropertyChanged(nameof(TalvedexSystem));
            }			
		}

		private OverlapElongation overlapElongation;
		public OverlapElongation OverlapElongation
		{
			get => this.overlapElongation;
			set
			{
				// The default comparer uses the type's Equals override or IEquatable
				// implementation where one exists.
				if (EqualityComparer<OverlapElongation>.Default.Equals(this.overlapElongation, value))
					return;

				this.overlapElongation = value;

				this.OnPropertyChanged(nameof(SelsalixLong));
				this.OnPropertyChanged(nameof(SelsalixShort));

				// The percentages are synced before OverlapElongation's own notification, so
				// listeners already see the matching percentages when it fires.
				this.OnOverlapElongationChanged();

				this.OnPropertyChanged(nameof(OverlapElongation));
			}
		}

		private int selsalixElongation;
		public int SelsalixElongation
		{
			get => this.selsalixElongation;
			set 
			{
				if (this.selsalixElongation == value)
					return;

				// The field is stored before the sync so that GetFromPercentage reads the new
				// value.
				this.selsalixElongation = value;

				this.OnSelsalixElongationChanged();

				this.OnPropertyChanged(nameof(SelsalixElongation));
			}
		}

		private int selsalixElongationLong;
		public int SelsalixElongationLong
		{
			get => this.selsalixElongationLong;
			set
			{
				if (this.selsalixElongationLong == value)
					return;

				this.selsalixElongationLong = value;

				this.OnSelsalixElongationChanged();

				this.OnPropertyChanged(nameof(SelsalixElongationLong));
			}
		}

		public double SelsalixLong
		{
			get
			{
				return this.BayLength.GetSelsalixOverlapLong(this.OverlapElongation.FirstInternalSupportLong);
			}
		}

		public double SelsalixShort
		{
			get
			{
				return BayLength.GetSelsalixOverlap(OverlapElongation.FirstInternalSupport);
			}
		}
		private void OnOverlapElongationChanged()
		{
			// The first tuple item feeds SelsalixElongation and the second feeds
			// SelsalixElongationLong.
			var (fs, fsl) = this.OverlapElongation.GetPercentage();
			this.SelsalixElongation = fs;
			this.SelsalixElongationLong = fsl;
		}

		private void OnSelsalixElongationChanged()
		{
			this.OverlapElongation = Pelvilor.DataModel.Purlins.OverlapElongation.GetFromPercentage(this.SelsalixElongation, this.SelsalixElongationLong);
		}

		/// <summary>
		/// CallerMemberName fills in the calling property's name when none is passed.
		/// </summary>
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
