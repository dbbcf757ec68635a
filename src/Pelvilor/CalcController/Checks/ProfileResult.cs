using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Pelvilor.CalcController.Checks
{
    /// <summary>
    /// Contains the result of profile check.
    /// </summary>
    [DebuggerDisplay("{Profile} ULS={UlsCheck} DEF={DeflectionCheck}")]
    public class ProfileResult
    {
        /// <summary>
        /// While null, DeflectionCheck is computed from the three deflection ratios; once set, the
        /// stored value is returned.
        /// </summary>
        private double? deflectionCheck;

        /// <summary>
        /// Gets or sets the C1D (Download effect - bending).
        /// </summary>
        /// <value>
        /// The C1D.
        /// </value>
        public double C1D { get; set; }

        /// <summary>
        /// Gets or sets the C1U (Uplift effect - bending).
        /// </summary>
        /// <value>
        /// The C1U.
        /// </value>
        public double C1U { get; set; }

        /// <summary>
        /// Gets or sets the C2D (Effect of negative shear (download)).
        /// </summary>
        /// <value>
        /// The C2D.
        /// </value>
        public double C2D { get; set; }

        /// <summary>
        /// Gets or sets the C2U (Effect of negative shear (uplift)).
        /// </summary>
        /// <value>
        /// The C2U.
        /// </value>
        public double C2U { get; set; }

        /// <summary>
        /// Gets or sets the C3D (Effect of positive shear (download)).
        /// </summary>
        /// <value>
        /// The C3D.
        /// </value>
        public double C3D { get; set; }

        /// <summary>
        /// Gets or sets the c3 u.
        /// </summary>
        /// <value>
        /// The C3U (Effect of positive shear (uplift)).
        /// </value>
        public double C3U { get; set; }

        /// <summary>
        /// Gets or sets the C4D (Bending and shear interaction (download)).
        /// </summary>
        /// <value>
        /// The C4D.
        /// </value>
        public double C4D { get; set; }

        /// <summary>
        /// Gets or sets the C4U (Bending and shear interaction(uplift)).
        /// </summary>
        /// <value>
        /// The C4U.
        /// </value>
        public double C4U { get; set; }

        /// <summary>
        /// Gets or sets the C5D (Opening effect (download)).
        /// </summary>
        /// <value>
        /// The C5D.
        /// </value>
        public double C5D { get; set; }

        /// <summary>
        /// Gets or sets the C5U (Opening effect (uplift)).
        /// </summary>
        /// <value>
        /// The C5U.
        /// </value>
        public double C5U { get; set; }

        /// <summary>
        /// Gets or sets the C6D (The shear load introduction effect (download)).
        /// </summary>
        /// <value>
        /// The C6D.
        /// </value>
        public double C6D { get; set; }

        /// <summary>
        /// Gets or sets the C6U (Effect of loading with a small internal radius (uplift)).
        /// </summary>
        /// <value>
        /// The C6U.
        /// </value>
        public double C6U { get; set; }
        
        /// <summary>
        /// Gets or sets the C7D (Effect of loading with a small internal radius (download)).
        /// </summary>
        /// <value>
        /// The C7D.
        /// </value>
        public double C7D { get; set; }

        /// <summary>
        /// Gets or sets the C7U (The shear load introduction effect (uplift)).
        /// </summary>
        /// <value>
        /// The C7U.
        /// </value>
        public double C7U { get; set; }

        public int Color { get; set; }

        /// <summary>
        /// Returns the deflection with the largest ratio to its own limit, not the largest absolute
        /// deflection. Example: D 20/30 = 0.67 and U 15/20 = 0.75 give DeflectionU. On a tie the
        /// earlier candidate wins, D first.
        /// </summary>
        public double Deflection
        {
            get
            {
                double check1 = System.Math.Abs(DeflectionD / LimitDeflectionD);
                double check2 = System.Math.Abs(DeflectionU / LimitDeflectionU);
                double check3 = System.Math.Abs(Deflection2 / LimitDeflection2);
                double deflection = DeflectionD;
                if( check2 > check1 )
                {
                    deflection = DeflectionU;
                }

                if( check3 > System.Math.Max(check1, check2) )
                {
                    deflection = Deflection2;
                }

                return deflection;
            }
        }

        public double Deflection2 { get; set; }
        public double DeflectionD { get; set; }

        public double DeflectionCheck
        {
            get
            {
                if( deflectionCheck == null )
                {
                    // Largest of the three deflection-to-limit ratios.
                    return MathHelper.Max(System.Math.Abs(Deflection2 / LimitDeflection2), System.Math.Abs(DeflectionD / LimitDeflectionD), System.Math.Abs(DeflectionU / LimitDeflectionU));
                }

                return (double)deflectionCheck;
            }

            set
            {
                deflectionCheck = value;
            }
        }

        public double DeflectionU { get; set; }

        public double DownloadCheck
        {
            get
            {
                return MathHelper.Max(C1D, C2D, C3D, C4D, C5D, C6D, C7D);
            }
        }

        public SectionForces DownloadForces { get; set; }

        /// <summary>
        /// Gets the check value which the decides if the profile is OK or not (UlsCheck, DeflectionCheck, ConnectionCheck).
        /// </summary>
        /// <value>
        /// The check.
        /// </value>
        public double Check
        {
            get
            {
                // Overall utilisation; Status treats values up to 1 as passing. Fire results can
                // only raise it.
                double check = MathHelper.Max(UlsCheck, DeflectionCheck, ConnectionCheck);
                if( FireResistance != null && FireResistance.ProfileResult != null )
                {
                    // Critical-temperature method: utilisation is required time divided by reached time,
                    // e.g. 30 required and 45 reached give 0.67.
                    if( FireResistance.FireResistanceMethod == FireResistanceMethod.CriticalTemperature )
                    {
                        double resistanceTime = FireResistance.FireResistanceType.GetResistanceTime();
                        double checkFR = 0;

                        // An uplift time below 1 means only the download time counts. A time at or
                        // below 1e-6 is skipped, which avoids dividing by zero and leaves 0 for
                        // that direction.
                        if( FireResistance.FR_timeUplift < 1.0 )
                        {
                            if( FireResistance.FR_timeDownLoad > 0.000001 )
                            {
                                checkFR = resistanceTime / FireResistance.FR_timeDownLoad;
                            }
                        }
                        else
                        {
                            double checkDown = 0;
                            double checkUp = 0;

                            if( FireResistance.FR_timeDownLoad > 0.000001 )
                            {
                                checkDown = resistanceTime / FireResistance.FR_timeDownLoad;
                            }

                            if( FireResistance.FR_timeUplift > 0.000001 )
                            {
                                checkUp = resistanceTime / FireResistance.FR_timeUplift;
                            }

                            checkFR = MathHelper.Max(checkDown, checkUp);
                        }

                        // The fire-situation C4 values are also part of the result under this
                        // method.
                        double upCombinationCheck = MathHelper.Max(FireResistance.ProfileResult.C4D, FireResistance.ProfileResult.C4U);
                        check = MathHelper.Max(check, checkFR, upCombinationCheck);
                    }
                    else
                    {
                        // Other methods take the full Check of the fire-situation result,
                        // including any fire data of its own.
                        check = System.Math.Max(check, FireResistance.ProfileResult.Check);
                    }
                }

                return check;
            }
        }

        public double LimitDeflection2 { get; set; }
        public double LimitDeflectionD { get; set; }
        public double LimitDeflectionU { get; set; }
        public string Name { get; set; }
        public string Profile { get; set; }
        public double ProfileHeight { get; set; }
        public ProfileType ProfileType { get; set; }
        public double LoadWidth { get; set; }
        public bool Status
        {
            get
            {
                // Rounded to three decimals before comparing: 1.0004 gives 1000 and passes, 1.0006
                // gives 1001 and fails.
                return System.Math.Round(Check * 1000.0) <= 1000.0;
            }
        }

        public int StrutsCount { get; set; }
        public string StrutsType { get; set; }
        public double TotalWeight { get; set; }

        public double UlsCheck
        {
            get
            {
                return System.Math.Max(DownloadCheck, UpliftCheck);
            }
        }

        public double UnitWeight { get; set; }
        public SandwichPanel SandwichPanel { get; set; }
        public FireResistance FireResistance { get; set; }

        /// <summary>
        /// 1-based number (1 to 7) of the governing C check in the fire result, or -1 without fire
        /// results.
        /// </summary>
        public int CritFireResistance
        {
            get
            {
                if( FireResistance == null || FireResistance.ProfileResult == null )
                {
                    return -1;
                }

                // Download is chosen only when strictly greater, so ties go to uplift. IndexOf
                // finds the first exact match, so equal values give the lowest number.
                if( FireResistance.ProfileResult.DownloadCheck > FireResistance.ProfileResult.UpliftCheck )
                {
                    return new List<double> { FireResistance.ProfileResult.C1D, FireResistance.ProfileResult.C2D, FireResistance.ProfileResult.C3D, FireResistance.ProfileResult.C4D, FireResistance.ProfileResult.C5D, FireResistance.ProfileResult.C6D, FireResistance.ProfileResult.C7D }.IndexOf(FireResistance.ProfileResult.DownloadCheck) + 1;
                }
                else
                {
                    return new List<double> { FireResistance.ProfileResult.C1U, FireResistance.ProfileResult.C2U, FireResistance.ProfileResult.C3U, FireResistance.ProfileResult.C4U, FireResistance.ProfileResult.C5U, FireResistance.ProfileResult.C6U, FireResistance.ProfileResult.C7U }.IndexOf(FireResistance.ProfileResult.UpliftCheck) + 1;
                }
            }
        }

        public double UpliftCheck
        {
            get
            {
                return MathHelper.Max(C1U, C2U, C3U, C4U, C5U, C6U, C7U);
            }
        }

        public SectionForces UpliftForces { get; set; }

        /// <summary>
        /// This check and the two below read download values only.
        /// </summary>
        public double WebCrashCheck
        {
            get
            {
                return System.Math.Max(this.C6D, this.C7D);
            }
        }

        public double BendingCheck
        {
            get
            {
                return System.Math.Max(this.C1D, this.C4D);
            }
        }

        public double ShearCheck
        {
            get
            {
                return System.Math.Max(this.C2D, this.C3D);
            }
        }

        public ConnectionStiffness ConnectionStiffness { get; set; }
        public int CheckId { get; set; }
        public double ConnectionCheck { get; set; }
        public CombinationCritical CombinationCriticalDownLoad { get; set; }
        public CombinationCritical CombinationCriticalUplift { get; set; }
        public CombinationCritical CombinationCriticalSLS { get; set; }

        /// <summary>
        /// [ONLY FOR UT] Sets results ULS and SLS to defined value. Just for UT.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetResultsTo( double value )
        {
            // A chained assignment: C5U and DeflectionCheck take the value, then each field copies
            // the previous one, so C1D to C5U all end equal. C6 and C7 are left unchanged, and
            // DeflectionCheck stays pinned until reset.
            this.C5U = this.DeflectionCheck = value;
            this.C5D = this.C5U;
            this.C4U = this.C5D;
            this.C4D = this.C4U;
            this.C3U = this.C4D;
            this.C3D = this.C3U;
            this.C2U = this.C3D;
            this.C2D = this.C2U;
            this.C1U = this.C2D;
            this.C1D = this.C1U;
        }

        /// <summary>
        /// Reset results to 1000[-].
        /// </summary>
        public void SetResultsTo10()
        {
            this.SetResultsTo( 1000 );
        }
    }

    /// <summary>
    /// Connection stiffness structure.
    /// </summary>
    public class ConnectionStiffness
    {
        public double c { get; set; }
        public double Stiffness { get; set; }
    }
}
