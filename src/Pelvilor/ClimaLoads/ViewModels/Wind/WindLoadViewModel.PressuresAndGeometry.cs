/*
 * Holds the editable inputs and results of the wind-load dialog as bindable properties: dynamic
 * pressures, building geometry, internal pressure coefficients, overhang, attic and zone choices,
 * and print flags. Every setter follows one pattern: compare the new value with its backing field,
 * return at once if equal, otherwise store it with Set and then raise RaisePropertyChanged under
 * the property's own name. The roof width and length (WideD, LengthB) are paired with the wall
 * width and length (WideWallD, LengthWallB), so a write to either side of a pair updates both
 * fields. Changes to those four also notify CpeRoof and VerifyCpeRoof, so views bound to the roof
 * coefficients re-read them.
 */
using System.Windows;
using Prism.Commands;
using Pelvilor.Common;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using System.Collections.Generic;

namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
	public partial class WindLoadViewModel : ModuleViewModel<WindLoad>, IDialogWindowViewModel
	{
		#region Properties

		/// <summary>
		/// Maximum dynamic pressure for the roof; the next four properties repeat this pattern for
		/// wall, shield, attic and attic wall, and notify only their own name.
		/// </summary>
		public double MaximumDynamicPressureRoof
		{
			get => maximumDynamicPressureRoof;
			set
			{
				// The early return stops an unchanged value from reaching Set and from raising a
				// notification. With doubles, == is false for NaN, so assigning NaN passes this
				// check on every write.
				if (maximumDynamicPressureRoof == value)
				{
					return;
				}

				bool changed = Set(nameof(MaximumDynamicPressureRoof), ref maximumDynamicPressureRoof, value);
				RaisePropertyChanged(nameof(MaximumDynamicPressureRoof));
			}
		}

		public double MaximumDynamicPressureWall
		{
			get => maximumDynamicPressureWall;
			set
			{
				if (maximumDynamicPressureWall == value)
				{
					return;
				}

				bool changed = Set(nameof(MaximumDynamicPressureWall), ref maximumDynamicPressureWall, value);
				RaisePropertyChanged(nameof(MaximumDynamicPressureWall));
			}
		}

		public double MaximumDynamicPressureShield
		{
			get => maximumDynamicPressureShield;
			set
			{
				if (maximumDynamicPressureShield == value)
				{
					return;
				}

				bool changed = Set(nameof(MaximumDynamicPressureShield), ref maximumDynamicPressureShield, value);
				RaisePropertyChanged(nameof(MaximumDynamicPressureShield));
			}
		}

		public double MaximumDynamicPressureAtic
		{
			get => maximumDynamicPressureAtic;
			set
			{
				if (maximumDynamicPressureAtic == value)
				{
					return;
				}

				Set(nameof(MaximumDynamicPressureAtic), ref maximumDynamicPressureAtic, value);
				RaisePropertyChanged(nameof(MaximumDynamicPressureAtic));
			}
		}

		public double MaximumDynamicPressureAticWall
		{
			get => maximumDynamicPressureAticWall;
			set
			{
				if (maximumDynamicPressureAticWall == value)
				{
					return;
				}

				bool changed = Set(nameof(MaximumDynamicPressureAticWall), ref maximumDynamicPressureAticWall, value);
				RaisePropertyChanged(nameof(MaximumDynamicPressureAticWall));
			}
		}

		/// <summary>
		/// Roof width, kept equal to WideWallD.
		/// </summary>
		public double WideD
		{
			get => wideD;
			set
			{
				if (wideD == value)
				{
					return;
				}

				// Writes the wall width field by ref rather than through the WideWallD property,
				// so the two setters never call each other. For example, if WideD goes from 12 to
				// 15, wideWallD and wideD both become 15, and a later write of 15 to WideWallD
				// returns at its equality check.
				Set(nameof(WideWallD), ref wideWallD, value);
				bool changed = Set(nameof(WideD), ref wideD, value);
				// The roof coefficients depend on the width, so bound displays of CpeRoof and
				// VerifyCpeRoof are told to re-read them before WideD itself is notified. No
				// explicit RaisePropertyChanged for WideWallD is made here; only the Set call
				// touches it.
				RaisePropertyChanged(nameof(CpeRoof));
				RaisePropertyChanged(nameof(VerifyCpeRoof));
				RaisePropertyChanged(nameof(WideD));
			}
		}

		/// <summary>
		/// Roof length, paired with LengthWallB in the same way that WideD is paired with
		/// WideWallD.
		/// </summary>
		public double LengthB
		{
			get => lengthB;
			set
			{
				if (lengthB == value)
				{
					return;
				}

				// The wall length field is set first, by ref, so this does not re-enter the
				// LengthWallB setter.
				Set(nameof(LengthWallB), ref lengthWallB, value);
				Set(nameof(LengthB), ref lengthB, value);
				// CpeRoof and VerifyCpeRoof depend on the length as well as the width, so both are
				// notified before LengthB.
				RaisePropertyChanged(nameof(CpeRoof));
				RaisePropertyChanged(nameof(VerifyCpeRoof));
				RaisePropertyChanged(nameof(LengthB));
			}
		}

		/// <summary>
		/// Attic height. Unlike the plan dimensions, it triggers no notification for the roof
		/// coefficients.
		/// </summary>
		public double HeightAtic
		{
			get => heightAtic;
			set
			{
				if (heightAtic == value)
				{
					return;
				}

				Set(nameof(HeightAtic), ref heightAtic, value);
				RaisePropertyChanged(nameof(HeightAtic));
			}
		}

		/// <summary>
		/// Roof angles in the next three properties are stored and notified alone; none of them
		/// raises CpeRoof.
		/// </summary>
		public double AngleAlpha
		{
			get => angleAlpha;
			set
			{
				if (angleAlpha == value)
				{
					return;
				}

				Set(nameof(AngleAlpha), ref angleAlpha, value);
				RaisePropertyChanged(nameof(AngleAlpha));
			}
		}

		public double AngleAlpha1
		{
			get => angleAlpha1;
			set
			{
				if (angleAlpha1 == value)
				{
					return;
				}

				bool changed = Set(nameof(AngleAlpha1), ref angleAlpha1, value);
				RaisePropertyChanged(nameof(AngleAlpha1));
			}
		}

		public double AngleAlpha2
		{
			get => angleAlpha2;
			set
			{
				if (angleAlpha2 == value)
				{
					return;
				}

				Set(nameof(AngleAlpha2), ref angleAlpha2, value);
				RaisePropertyChanged(nameof(AngleAlpha2));
			}
		}

		/// <summary>
		/// Arc height, arc radius and wall-to-arc height are plain stored inputs with the same
		/// early-return pattern.
		/// </summary>
		public double HeightArc
		{
			get => heightArc;
			set
			{
				if (heightArc == value)
				{
					return;
				}

				bool changed = Set(nameof(HeightArc), ref heightArc, value);
				RaisePropertyChanged(nameof(HeightArc));
			}
		}

		public double RadiusArc
		{
			get => radiusArc;
			set
			{
				if (radiusArc == value)
				{
					return;
				}

				Set(nameof(RadiusArc), ref radiusArc, value);
				RaisePropertyChanged(nameof(RadiusArc));
			}
		}

		public double HeightWallToArc
		{
			get => heightWallToArc;
			set
			{
				if (heightWallToArc == value)
				{
					return;
				}

				bool changed = Set(nameof(HeightWallToArc), ref heightWallToArc, value);
				RaisePropertyChanged(nameof(HeightWallToArc));
			}
		}

		/// <summary>
		/// Internal pressure coefficient for the roof under pressure; CpiInternalSuction holds the
		/// suction case, and the wall pair further down keeps separate values.
		/// </summary>
		public double CpiInternalPressure
		{
			get => cpiInternalPressure;
			set
			{
				if (cpiInternalPressure == value)
				{
					return;
				}

				bool changed = Set(nameof(CpiInternalPressure), ref cpiInternalPressure, value);
				RaisePropertyChanged(nameof(CpiInternalPressure));
			}
		}

		public double CpiInternalSuction
		{
			get => cpiInternalSuction;
			set
			{
				if (cpiInternalSuction == value)
				{
					return;
				}

				bool changed = Set(nameof(CpiInternalSuction), ref cpiInternalSuction, value);
				RaisePropertyChanged(nameof(CpiInternalSuction));
			}
		}

		/// <summary>
		/// Per-region results keyed by TypeRegion, backed by the field regionResults2.
		/// </summary>
		public Dictionary<TypeRegion, WLTRegionResult> RegionResults
		{
			get => regionResults2;
			set
			{
				// The static object.Equals treats two nulls as equal and calls the instance Equals
				// otherwise, so a null on either side does not throw. Unless the dictionary type
				// overrides Equals, this compares references, so assigning the same dictionary
				// instance after changing its contents returns here without a notification.
				if (Equals(regionResults2, value))
				{
					return;
				}

				bool changed = Set(nameof(RegionResults), ref regionResults2, value);
				RaisePropertyChanged(nameof(RegionResults));
			}
		}

		/// <summary>
		/// Wall width, the mirror of WideD.
		/// </summary>
		public double WideWallD
		{
			get => wideWallD;
			set
			{
				if (wideWallD == value)
				{
					return;
				}

				// Setting the wall width mirrors the value into the roof width. WideWallD and the
				// roof coefficients are notified from here, not WideD.
				bool changed = Set(nameof(WideWallD), ref wideWallD, value);
				// Writes the roof width field directly, which keeps the two setters from recursing
				// into each other.
				bool changedWideWidth = Set(nameof(WideD), ref wideD, value);
				RaisePropertyChanged(nameof(CpeRoof));
				RaisePropertyChanged(nameof(VerifyCpeRoof));
				RaisePropertyChanged(nameof(WideWallD));
			}
		}

		/// <summary>
		/// Wall length, the mirror of LengthB.
		/// </summary>
		public double LengthWallB
		{
			get => lengthWallB;
			set
			{
				if (lengthWallB == value)
				{
					return;
				}

				// Setting the wall length mirrors the value into the roof length. LengthWallB and
				// the roof coefficients are notified from here.
				bool changed = Set(nameof(LengthWallB), ref lengthWallB, value);
				// Updates lengthB by ref so the LengthB setter and its own mirroring are not
				// invoked.
				bool changedWideLength = Set(nameof(LengthB), ref lengthB, value);
				RaisePropertyChanged(nameof(CpeRoof));
				RaisePropertyChanged(nameof(VerifyCpeRoof));
				RaisePropertyChanged(nameof(LengthWallB));
			}
		}

		/// <summary>
		/// Internal pressure and suction coefficients for the walls, held apart from the roof
		/// values above.
		/// </summary>
		public double CpiWallInternalPressure
		{
			get => cpiWallInternalPressure;
			set
			{
				if (cpiWallInternalPressure == value)
				{
					return;
				}

				Set(nameof(CpiWallInternalPressure), ref cpiWallInternalPressure, value);
				RaisePropertyChanged(nameof(CpiWallInternalPressure));
			}
		}

		public double CpiWallInternalSuction
		{
			get => cpiWallInternalSuction;
			set
			{
				if (cpiWallInternalSuction == value)
				{
					return;
				}

				bool changed = Set(nameof(CpiWallInternalSuction), ref cpiWallInternalSuction, value);
				RaisePropertyChanged(nameof(CpiWallInternalSuction));
			}
		}

		/// <summary>
		/// Heights H1 and H2 and the angle Phi are stored and notified alone, with no dependent
		/// properties raised.
		/// </summary>
		public double HeightH1
		{
			get => heightH1;
			set
			{
				if (heightH1 == value)
				{
					return;
				}

				Set(nameof(HeightH1), ref heightH1, value);
				RaisePropertyChanged(nameof(HeightH1));
			}
		}

		public double HeightH2
		{
			get => heightH2;
			set
			{
				if (heightH2 == value)
				{
					return;
				}

				bool changed = Set(nameof(HeightH2), ref heightH2, value);
				RaisePropertyChanged(nameof(HeightH2));
			}
		}

		public double Phi
		{
			get => phi;
			set
			{
				if (phi == value)
				{
					return;
				}

				bool changed = Set(nameof(Phi), ref phi, value);
				RaisePropertyChanged(nameof(Phi));
			}
		}

		/// <summary>
		/// Selection from the shelter radio buttons. The == check compares by value for an enum, or
		/// by reference for a class without an overloaded operator.
		/// </summary>
		public RadioButtonShelterSettings ShelterSettings
		{
			get => shelterSettings;
			set
			{
				if (shelterSettings == value)
				{
					return;
				}

				bool changed = Set(nameof(ShelterSettings), ref shelterSettings, value);
				RaisePropertyChanged(nameof(ShelterSettings));
			}
		}

		/// <summary>
		/// Roof and wall overhang selections are kept in separate fields, so each can be chosen on
		/// its own.
		/// </summary>
		public RadioButtonsOverhang SelectedRoofOverhang
		{
			get => selectedRoofOverhang;
			set
			{
				if (selectedRoofOverhang == value)
				{
					return;
				}

				bool changed = Set(nameof(SelectedRoofOverhang), ref selectedRoofOverhang, value);
				RaisePropertyChanged(nameof(SelectedRoofOverhang));
			}
		}

		public RadioButtonsOverhang SelectedWallOverhang
		{
			get => selectedWallOverhang;
			set
			{
				if (selectedWallOverhang == value)
				{
					return;
				}

				bool changed = Set(nameof(SelectedWallOverhang), ref selectedWallOverhang, value);
				RaisePropertyChanged(nameof(SelectedWallOverhang));
			}
		}

		/// <summary>
		/// Overhang length stays a plain number, so changing it raises no notification for
		/// GrutterOverhang.
		/// </summary>
		public double LengthOverhang
		{
			get => lengthOverhang;
			set
			{
				if (lengthOverhang == value)
				{
					return;
				}

				bool changed = Set(nameof(LengthOverhang), ref lengthOverhang, value);
				RaisePropertyChanged(nameof(LengthOverhang));
			}
		}

		/// <summary>
		/// Overhang result object, compared with object.Equals so that a null value is handled.
		/// </summary>
		public GrutterOverhangResult GrutterOverhang
		{
			get => grutterOverhang;
			set
			{
				if (Equals(grutterOverhang, value))
				{
					return;
				}

				bool changed = Set(nameof(GrutterOverhang), ref grutterOverhang, value);
				RaisePropertyChanged(nameof(GrutterOverhang));
			}
		}

		/// <summary>
		/// Attic selection. The four attic pressures that follow each notify only their own name.
		/// </summary>
		public RadioButtonsAtic SelectedAtic
		{
			get => selectedAtic;
			set
			{
				if (selectedAtic == value)
				{
					return;
				}

				Set(nameof(SelectedAtic), ref selectedAtic, value);
				RaisePropertyChanged(nameof(SelectedAtic));
			}
		}

		public double AticPressureA
		{
			get => aticPressureA;
			set
			{
				if (aticPressureA == value)
				{
					return;
				}

				bool changed = Set(nameof(AticPressureA), ref aticPressureA, value);
				RaisePropertyChanged(nameof(AticPressureA));
			}
		}

		public double AticPressureB
		{
			get => aticPressureB;
			set
			{
				if (aticPressureB == value)
				{
					return;
				}

				bool changed = Set(nameof(AticPressureB), ref aticPressureB, value);
				RaisePropertyChanged(nameof(AticPressureB));
			}
		}

		public double AticPressureC
		{
			get => aticPressureC;
			set
			{
				if (aticPressureC == value)
				{
					return;
				}

				bool changed = Set(nameof(AticPressureC), ref aticPressureC, value);
				RaisePropertyChanged(nameof(AticPressureC));
			}
		}

		public double AticPressureD
		{
			get => aticPressureD;
			set
			{
				if (aticPressureD == value)
				{
					return;
				}

				bool changed = Set(nameof(AticPressureD), ref aticPressureD, value);
				RaisePropertyChanged(nameof(AticPressureD));
			}
		}

		/// <summary>
		/// Result object named Evlatra, guarded against repeat assignment in the same way as
		/// GrutterOverhang.
		/// </summary>
		public EvlatraResult Evlatra
		{
			get => evlatra;
			set
			{
				// As with GrutterOverhang, a null on either side is handled, and instance equality
				// follows EvlatraResult's own Equals.
				if (Equals(evlatra, value))
				{
					return;
				}

				bool changed = Set(nameof(Evlatra), ref evlatra, value);
				RaisePropertyChanged(nameof(Evlatra));
			}
		}

		/// <summary>
		/// Zone selections for the longitudinal and cross directions are independent fields of the
		/// same ZoneTypes type.
		/// </summary>
		public ZoneTypes SelectedZoneLongitudinal
		{
			get => selectedZoneLongitudinal;
			set
			{
				if (selectedZoneLongitudinal == value)
				{
					return;
				}

				Set(nameof(SelectedZoneLongitudinal), ref selectedZoneLongitudinal, value);
				RaisePropertyChanged(nameof(SelectedZoneLongitudinal));
			}
		}

		public ZoneTypes SelectedZoneCross
		{
			get => selectedZoneCross;
			set
			{
				if (selectedZoneCross == value)
				{
					return;
				}

				bool changed = Set(nameof(SelectedZoneCross), ref selectedZoneCross, value);
				RaisePropertyChanged(nameof(SelectedZoneCross));
			}
		}

		/// <summary>
		/// Zone radio-button data, compared with == before it is stored.
		/// </summary>
		public RadioButtonZoneData ZoneData
		{
			get => zoneData;
			set
			{
				if (zoneData == value)
				{
					return;
				}

				bool changed = Set(nameof(ZoneData), ref zoneData, value);
				RaisePropertyChanged(nameof(ZoneData));
			}
		}


		/// <summary>
		/// Print flags for the roof Cpe, Cpi and W10 output, each stored and notified on its own.
		/// </summary>
		public bool PrintRoofCpe
		{
			get => printRoofCpe;
			set
			{
				if (printRoofCpe == value)
				{
					return;
				}

				bool changed = Set(nameof(PrintRoofCpe), ref printRoofCpe, value);
				RaisePropertyChanged(nameof(PrintRoofCpe));
			}
		}

		public bool PrintRoofCpi
		{
			get => printRoofCpi;
			set
			{
				if (printRoofCpi == value)
				{
					return;
				}

				Set(nameof(PrintRoofCpi), ref printRoofCpi, value);
				RaisePropertyChanged(nameof(PrintRoofCpi));
			}
		}

		public bool PrintRoofW10
		{
			get => printRoofW10;
			set
			{
				if (printRoofW10 == value)
				{
					return;
				}

				bool changed = Set(nameof(PrintRoofW10), ref printRoofW10, value);
				RaisePropertyChanged(nameof(PrintRoofW10));
			}
		}
		#endregion


	}
}
