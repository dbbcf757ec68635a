using System;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Profiles;
using SyneLin.Connections.Data;
using SyneLin.ConnectionService.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using ConnectionSetup = SyneLin.ConnectionService.Model.ConnectionSetup;

namespace Pelvilor.CalcController.ConnectionBuilder
{
    /// <summary>
    /// What the joint builders share: the operations' running ids, the steel and bolt grades, the
    /// M20 bolt, the members' cross-sections from the profile tables and the mesh setup.
    /// </summary>
    internal abstract class ConnectionBuilderBase
    {
        private int operationId;

        protected void InitAttributes()
        {
            operationId = 0;
        }

        protected int GetNextOperationId()
        {
            return ++operationId;
        }

        protected static Material MakeMaterial(int Id, double E, double fy, double fu)
        {
            return new Material { Id = Id, Name = $"{Id}", E = E, Fy = fy, Fu = fu };
        }

        /// <summary>Bolt grade 8.8: fyb 640 MPa, fub 800 MPa.</summary>
        protected static Material Make_8_8_Material(int id)
        {
            return new Material { Id = id, Name = "8.8", E = 2.1e+11, Fy = 640e6, Fu = 800e6 };
        }

        /// <summary>M20: d 20 mm, tensile stress area 245 mm2.</summary>
        protected static BoltAssembly Get_M20_BoltAssembly(int Id, Material boltMaterial)
        {
            return new BoltAssembly { Id = Id, Name = "M20 " + boltMaterial.Name, Diameter = 0.020, TensileStressArea = 245e-6, BoltGrade = boltMaterial };
        }

        /// <summary>
        /// The member's section from the profile tables; a profile of cold-formed steel is of the
        /// member's material, the web thickness is its wall thickness.
        /// </summary>
        protected static (CrossSection, ProfileChars, ProfileType) MakeSectionByProfileName(int id, string profileName, CountryCode countryCode, Material material, Material plateMaterial)
        {
            ProfileType type = profileName.GetProfileType(countryCode);
            ProfileChars profile = profileName.GetProfileChars(type, countryCode);
            var css = new CrossSection { Id = id, Name = profileName, Material = material, WebThickness = Value(profile, ProfileChar.t) };
            return (css, profile, type);
        }

        /// <summary>
        /// A size of the section from its own table: an I section's (ProfileIChar) and a square
        /// hollow section's (ProfileSHSChar) hold only the height, the width and the thicknesses
        /// (t is the web's, or the wall's); a cold-formed one holds every ProfileChar.
        /// </summary>
        protected static double Value(ProfileChars profile, ProfileChar value)
        {
            if (profile.Type == ProfileType.I)
            {
                return profile.Values[(int)(value == ProfileChar.t ? ProfileIChar.Ts : value == ProfileChar.Hp ? ProfileIChar.Hp : value == ProfileChar.St ? ProfileIChar.St : (ProfileIChar)value)];
            }
            if (profile.Type == ProfileType.SHS)
            {
                return profile.Values[(int)(value == ProfileChar.t ? ProfileSHSChar.T : value == ProfileChar.Hp || value == ProfileChar.St ? ProfileSHSChar.H : (ProfileSHSChar)value)];
            }
            return profile[value];
        }

        /// <summary>A fin plate of the given length standing for the member's end.</summary>
        protected static (CrossSection, ProfileChars, ProfileType) MakeSectionByLength(int id, string profileName, Material material, CountryCode countryCode, double length)
        {
            var (css, profile, type) = MakeSectionByProfileName(id, profileName, countryCode, material, material);
            css.Name = $"{profileName} {length.ToString(System.Globalization.CultureInfo.InvariantCulture)}";
            return (css, profile, type);
        }

        protected LateralTorsionalRestraintData MakeLTBCmdParamsByPrefix(string prefix, string platePath)
        {
            return new LateralTorsionalRestraintData { OperationId = GetNextOperationId(), Name = prefix, RestrainedPlatePath = platePath };
        }

        protected static ConnectionSetup CreateConnectionSetup()
        {
            return new ConnectionSetup { MinSize = 0.01, MaxSize = 0.05, CondensedElementLengthFactor = 1 };
        }
    }
}
