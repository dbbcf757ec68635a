/*
 * Runs the stiffening-member design check for every profile in the country's Z-profile catalog.
 * Calculate builds one set of loading input parameters from the member data. It then passes each
 * catalog profile through a StiffeningMemberChecker, converting it to a double section first when
 * DoubleProfile is set, and collects one ProfileResult per profile. When fire resistance is
 * requested, a second parameter set is built with the fire normal force. Both sets are turned into
 * loading results that are stored alongside the profile results.
 */
namespace Pelvilor.CalcController.Universal
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using Pelvilor.CalcController.Checks;
    using Pelvilor.CalcController.Common;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Profiles;
    using Pelvilor.DataModel.Universal;
    using Pelvilor.Common.FireResistance;
    using PurlinChecks;

    /// <summary>
    /// Stiffening Member Calculation Controller
    /// </summary>
    public class StiffeningMemberController : CalculationController
    {
        /// <summary>
        /// Passed as the phi argument to the fire input parameters; the normal design path passes 0
        /// in that position.
        /// </summary>
        private const float Phi = 0.2f;
        /// <summary>
        /// Initializes a new instance of the <see cref="StiffeningMemberController"/> class.
        /// </summary>
        /// <param name="ct">The ct.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="workingDir">The working dir.</param>
        public StiffeningMemberController(CancellationToken ct, IProgress<ProgressChangedEventArgs> progress, string workingDir)
            : base(ct, progress, workingDir)
        {
        }

        /// <summary>
        /// Performs calcultion
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns> ICheckResults</returns>
        public override ICheckResults Calculate(object model)
        {
            var data = model as StiffeningMemberData;

            var profilez = ProfilesZ.GetInstance(data.CountryCode);

            // Yield strength and modulus come from the same country catalog that supplies the
            // profile list and the checker.
            PurlinChecks.ProfileCheckCalculator3 calculator = new PurlinChecks.ProfileCheckCalculator3(profilez.Fy, profilez.E);
            var profCharacteristics = ProfilesZ.GetInstance(data.CountryCode).Values;
            var inputParams = CreateInputParams(data);
            using (var checker = new StiffeningMemberChecker(data, data.CountryCode))
            {
                var profilCheckResults = new List<ProfileResult>(profCharacteristics.Count);
                foreach (var profile in profCharacteristics)
                {
                    var profileChars = profile;
                    if (data.DoubleProfile)
                    {
                        // The doubled section is given the single profile's name back, so its
                        // result is listed under the catalog name.
                        profileChars = DataTools.GetDoubleProfile(profile);
                        profileChars.Name = profile.Name;
                    }
                    // With count 0 and no FEM results, the checker derives forces itself from the
                    // bay length and the load in inputParams, and returns a one-element array.
                    var profArray = checker.CheckProfile(calculator, inputParams, null, profileChars, 0);
                    profilCheckResults.AddRange(profArray);
                }
                InputParams headedStudsResult = null;
                // Fire parameters are built only when fire data exists and its type is not None;
                // otherwise null is handed to CreateLoadingResults.
                if (data.FireResistanceData != null && data.FireResistanceData.FireResistanceType != FireResistanceType.None)
                {
                    headedStudsResult = CreateFireInputParams(data);
                }
                return new StiffeningMemberResults(profilCheckResults, InputParamsFactory.CreateLoadingResults(inputParams, headedStudsResult), data.DoubleProfile);
            }
        }

        private static InputParams CreateInputParams(StiffeningMemberData memberData)
        {
            // The sign axial forces are two zeros, and the design normal force comes from GetNed,
            // which is the member's NormalForceNedc.
            var signAxialForce = GetSignAxialForces(memberData);
            var ned = 1;

            var temp = BaseCombinations.GetRoofCombinations(memberData.CountryCode);
            return InputParamsFactory.Create(signAxialForce, ned, temp, 0, 0, StiffeningMemberController.GetNed(memberData), 0, false, null);
        }
        private static InputParams CreateFireInputParams(StiffeningMemberData memberData)
        {
            var signAxialForce = GetSignAxialForces(memberData);
            var ned = 1;
            var temp = BaseCombinations.GetRoofCombinations(memberData.CountryCode);
            // The fire case replaces the normal force with the value FireResistanceHelper derives
            // from the fire data, and supplies Phi.
            var nedr = FireResistanceHelper.GetNedFR(memberData.FireResistanceData);
            return InputParamsFactory.CreateForFire(signAxialForce, ned, temp,
                0, 0, nedr, Phi, false, null);
        }

        private static IList<double> GetSignAxialForces(StiffeningMemberData memberData)
        {
            return new double[2];
        }

        public static double GetNed(StiffeningMemberData data)
        {
            return data.NormalForceNedc;
        }
    }
}
