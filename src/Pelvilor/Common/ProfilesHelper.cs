/*
 * Loads profiles when a "-mydain" command-line argument supplies a file path. Reads the sheet for
 * the given profile type and replaces the contents and material strengths of the passed profile
 * set. Returns null on success or when there is no such argument, and returns an error message
 * string when the read throws or yields nothing.
 */
using System;
using System.Linq;
using Ionic.Zip;

namespace Pelvilor.Common
{
    using Profiles;
    using Pelvilor.DataModel.Profiles;

    public static class ProfilesHelper
    {
        public static bool IsMyDain(out string dainFilePath)
        {
            // The file path comes from the out parameter of CommandLineArgs.Contains.
            return CommandLineArgs.Contains("-mydain", out dainFilePath, true);
        }

        public static string InitializeProfiles(IProfiles currentProfiles,
                                                ProfileType type = ProfileType.Metal, 
                                                bool closeExcel = true)
        {
            string tempFilePath;
            if (IsMyDain(out tempFilePath))
            {
                try
                {
                    var profiles = new ProfilesReader().ReadProfiles(tempFilePath, GetSheetName(type), closeExcel);
                    // The target is cleared only after a non-null, non-empty read, so an empty
                    // read leaves it unchanged.
                    if (profiles != null && profiles.Count > 0)
                    {
                        currentProfiles.Clear();
                        currentProfiles.SetMaterial(profiles.Fy, profiles.Fu);
                        foreach (var profile in profiles)
                        {
                            currentProfiles.Add(profile.Key, profile.Value);
                        }
                        return null;

                    }
                }
                catch (Exception exc)
                {
                    // The exception message follows on a new line after the fixed text.
                    return "Reading of profiles was not successful" + "\r\n" + exc.Message;
                }
                // Reached when the reader returns null or no profiles.
                return "Reading of profiles was not successful";
            }
            return null;
        }

        private static string GetSheetName(ProfileType type)
        {
            // The Cp type reads the sheet named "C+"; every other type uses its enum name.
            if (type == ProfileType.Cp) return "C+";
            else return type.ToString();
        }
    }
}
