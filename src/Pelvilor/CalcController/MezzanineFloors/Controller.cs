using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

using CI;

using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.MezzanineFloors;
using Pelvilor.DataModel.Profiles;

using PurlinChecks;

namespace Pelvilor.CalcController.MezzanineFloors
{
    /// <summary>
    /// Třída Controller pro mezzanine floors.
    /// </summary>
    public partial class Controller : CalculationController
    {
        #region Constants

        /// <summary>
        /// Same connection tolerance.
        /// </summary>
        public const double SameConnectionTolerance = 0.001;
        private const double LargeLoadFactor = 0.07d;
        private const double NotchDistance = 0.033d;

        #endregion Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Controller"/> class.
        /// </summary>
        /// <param name="ct">The ct.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="projectWorkingDir"></param>
        public Controller(CancellationToken ct, IProgress<System.ComponentModel.ProgressChangedEventArgs> progress, string projectWorkingDir) : base(ct, progress, projectWorkingDir)
        {
        }
        #endregion Constructors
        
        /// <summary>
        /// Initializes the beam wrappers.
        /// </summary>
        /// <param name="beams">The beams.</param>
        /// <param name="beamsGroup">The beams groups.</param>
        /// <param name="beamsWrapper">The list the beam wrappers are added to.</param>
        /// <param name="beamsName">The beams name.</param>
        /// <param name="girderLength">The girder length.</param>
        /// <param name="firstBeamLoadWidth">The load width of the first beam.</param>
        /// <param name="lastBeamLoadWidth">The load width of the last beam.</param>
        /// <param name="wallFirst">Whether a wall stands at the girder start.</param>
        /// <param name="wallLast">Whether a wall stands at the girder end.</param>
        public static void InitializeBeamWrappers(List<Pelvilor.DataModel.MezzanineFloors.Beam> beams, List<Pelvilor.DataModel.MezzanineFloors.BeamsGroup> beamsGroup, List<BeamWrapper> beamsWrapper, string beamsName, 
                                                    double girderLength, double firstBeamLoadWidth, double lastBeamLoadWidth, bool wallFirst = false, bool wallLast = false)
        {
            var beamsCollection = new BeamCollection(beamsName) { WallsFirst = wallFirst, WallsLast = wallLast };
            beamsCollection.SetGirderLength(girderLength);
            beamsCollection.SetFirstBeamLoadWidth(firstBeamLoadWidth);
            beamsCollection.SetLastBeamLoadWidth(lastBeamLoadWidth);

            // The collection must hold the girder length, end load widths and existing beams
            // before the loop queries distances and load transfer per index.
            beamsCollection.SetExistingBeams(beams);
            beamsCollection.SetExistingBeamsGroups(beamsGroup);

            // Running sum of each beam's DistanceToPrevious, so beam i's position from the origin
            // is the total of entries 0..i; for example, distances 0, 1.5 and 2.0 give 0, 1.5 and
            // 3.5.
            double distanceToTheFirstBeamFromOrigin = 0;
            for (int i = 0; i < beams.Count; i++)
            {
                // Math.Abs keeps the distance non-negative whatever sign
                // DistanceToBeamCollectionEnd returns for this index.
                double distanceToBeamCollectionEnd = Math.Abs(beamsCollection.DistanceToBeamCollectionEnd(i));

                distanceToTheFirstBeamFromOrigin += beams[i].DistanceToPrevious;

                // This is the caller's list itself, so each wrapper is appended to the list passed
                // in and any earlier entries stay in front.
                List<BeamWrapper> allBeams = beamsWrapper;
                allBeams.Add(new BeamWrapper()
                {
                    BeamIndex = i,
                    Name = beamsName,
                    BeamM = beams[i],
                    DistanceToBeamCollection = distanceToBeamCollectionEnd,
                    DistanceToTheFirstBeamFromOrigin = distanceToTheFirstBeamFromOrigin,
                    LoadTransferenceToRight = beamsCollection.TransferLoadToTheRight(i)
                });
            }
         }
        /// <summary>
        /// Vrací kritické kombinace se zatížením.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        public static IList<CombinationCritical> GetCriticalCombinations(MezzanineFloorsData data)
        {
            // ULS, SLS and accidental combinations go into one list, in that order, before the
            // critical ones are chosen.
            List<Combination> combinations = new List<Combination>();
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsULS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsSLS.Combinations);
            combinations.AddRange(data.CombinationsAndLoadCases.CombinationsAccidental.Combinations);

            return GetCriticalCombinations(data.CountryCode, CombinationStructure.Floor, combinations, data.CombinationsAndLoadCases.LoadCases);
        }

        /// <summary>
        /// Calculates the check with the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public override ICheckResults Calculate(object model)
        {
            MezzanineFloorsData data;
            data = model as MezzanineFloorsData;
            if (data == null)
            {
                // Both a null model and a model of another type end here with
                // ArgumentNullException.
                throw new ArgumentNullException("Not the correct type");
            }

            try
            {
                // Constructing DirectoryInfo throws on a malformed path, which serves as the check
                // of the working folder; it does not require the folder to exist.
                new DirectoryInfo(this.ProjectWorkingDir);
            }
            catch
            {
                // Any failure is rethrown as a plain Exception carrying the folder path, so the
                // caller sees the settings hint instead of the original exception.
                throw new Exception(string.Format("Pracovní (dočasný) adresář '{0}' není správný.\nZvolka nástroj #Nastavení -> Zkontrolovat #Nastavení projektu"
                    , this.ProjectWorkingDir));
            }
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            double S235 = 0, S355 = 0;
            // Strengths are read for the data's country, so both modules check against the values
            // that apply to that country.
            DataTools.ReadYieldAndModulus(Pelvilor.DataModel.Profiles.ProfilesM.GetInstance(data.CountryCode), out S235, out S355);
            ProfileCheckCalculator3 matFy = new ProfileCheckCalculator3(S235, S355);
            // Critical combinations are gathered once and shared by whichever module runs.
            IList<CombinationCritical> criticalCombinations = GetCriticalCombinations(data);
            ICheckResults results = null;
            // A module other than GirderUnit or Beams leaves results null, and null is returned.
            if (data.SelectedModule == MezzanineFloorModule.FLOOR_BEAM)
            {
                // Girder unit mode calls CalculateFloorBeams with the name "undefined", index 0
                // and the flag true.
                results = CalculateFloorBeams(data, matFy, "undefined", 0, criticalCombinations, true);
            }
            else if (data.SelectedModule == MezzanineFloorModule.FLOOR_STRUCTURE)
            {
                results = Calculate_Beams_Module(data, matFy, criticalCombinations);
            }

            stopwatch.Stop();

            return results;
        }

    }
}
