/*
 * Supplies the current user's name, a persistent per-machine client identifier and the environment
 * type to the diagnostics layer, all logging through one shared logger. The user name comes
 * straight from the operating system. The identifier is a 36-character line kept in a text file
 * under the local application data folder; if reading it fails for any reason, a new GUID is
 * written in its place and returned. The environment type comes from the IDEA_ENVIRONMENT_TYPE
 * variable, is accepted only if it exactly matches one of five names, and otherwise falls back to
 * "production".
 */
using System;
using System.IO;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;
using Pelvilor.Common;

namespace ZalveVan.Diagnostics
{
    [System.Reflection.Obfuscation(Exclude = true)]
    public class PelvilorCurrentUserInformationGetter : IIdeaCurrentUserInformationGetter
    {
        /// <summary>
        /// One logger under the "diagnostics.userinfo" category, used by every method of this
        /// instance.
        /// </summary>
        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("diagnostics.userinfo");

        public string GetUserName()
        {
            return Environment.UserName;
        }

        public string GetUniqueUserIdentifier()
        {
            // The identifier file sits in a company-named folder under LocalApplicationData, so it
            // is shared by every program that uses the same folder name.
            string rootPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PathHelper.CompanyName);
            string clientIdPath = Path.Combine(rootPath, "ClientId.txt");

            try
            {
                ideaLogger.LogDebug($"Loading ClientId value from \"{clientIdPath}\".");

                // A missing folder or file makes this constructor throw, and the catch below
                // treats that like bad content and generates a new identifier.
                using (StreamReader sr = new StreamReader(clientIdPath))
                {
                    string clientId = sr.ReadLine();
                    // ReadLine returns null for an empty file. Only the length is checked, not the
                    // format: 36 is the length of Guid.ToString() in its default form, 32 hex
                    // digits plus 4 hyphens.
                    if (clientId == null || clientId.Length != 36)
                    {
                        // Thrown only so that control reaches the same regeneration path as I/O
                        // errors.
                        throw new Exception($"Invalid content of the ClientId configuraiton file \"{clientIdPath}\".");
                    }

                    ideaLogger.LogInformation($"Loaded ClientId is \"{clientId}\".");
                    return clientId;
                }
            }
            catch (Exception ex)
            {
                // Any failure ends up here. If a step below throws, for example because the folder
                // cannot be written, that exception reaches the caller.
                ideaLogger.LogDebug($"Loading ClientId value from \"{clientIdPath}\" failed with error {ex.Message}. Generating a new unique ClientId.");

                // A plain file at the folder path would make CreateDirectory fail, so it is
                // deleted first.
                if (File.Exists(rootPath))
                {
                    ideaLogger.LogInformation($"File \"{rootPath}\" exists, deleting it.");
                    File.Delete(rootPath);
                }

                if (!Directory.Exists(rootPath))
                {
                    ideaLogger.LogInformation($"Creating directory \"{rootPath}\".");
                    Directory.CreateDirectory(rootPath);
                }

                // The file is left hidden and read-only after each write. StreamWriter cannot
                // overwrite a read-only file, so its attributes are reset to Normal before writing
                // again.
                if (File.Exists(clientIdPath))
                {
                    File.SetAttributes(clientIdPath, FileAttributes.Normal);
                }

                // Guid.ToString() yields 36 characters, so the next call passes the length check
                // and reuses this value.
                string clientId = Guid.NewGuid().ToString();
                // false means the file is overwritten rather than appended to.
                using (StreamWriter sw = new StreamWriter(clientIdPath, false))
                {
                    sw.WriteLine(clientId);
                }

                // Set only after the writer is disposed, because the write needs the file to be
                // writable.
                File.SetAttributes(clientIdPath, FileAttributes.Hidden | FileAttributes.ReadOnly);

                ideaLogger.LogInformation($"Generated a new unique ClientId value \"{clientId}\" and stored into \"{clientIdPath}\".");

                return clientId;
            }
        }

        public string GetLauncherBackendUrlEnvironmentValue()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Starts from "production" and replaces it only with an accepted variable value. Any
        /// exception is logged as a warning and the default is returned.
        /// </summary>
        public string GetIdeaEnvironmentType()
        {
            string environmentType = "production";
            try
            {
                ideaLogger.LogDebug("Release build, configuring according to presence of environment variable IDEA_ENVIRONMENT_TYPE.");

                string envValue = Environment.GetEnvironmentVariable("IDEA_ENVIRONMENT_TYPE");
                ideaLogger.LogTrace("IDEA_ENVIRONMENT_TYPE = " + (envValue == null ? "null" : $"\"{envValue}\"") + ".");

                if (envValue != null)
                {
                    // The comparison is exact and case-sensitive. For example "Beta" is rejected
                    // and the result stays "production".
                    if (envValue == "development" || envValue == "automated-testing" || envValue == "internal-testing" || envValue == "beta" || envValue == "production")
                    {
                        ideaLogger.LogDebug($"accepting supported value of IDEA_ENVIRONMENT_TYPE.");
                        environmentType = envValue;
                    }
                    else
                    {
                        // An unsupported value is only logged, so the default remains in effect.
                        ideaLogger.LogWarning("Unsupported value IDEA_ENVIRONMENT_TYPE = " + (envValue == null ? "null" : $"\"{envValue}\"") + ".");
                    }
                }
                else
                {
                    ideaLogger.LogDebug($"Value IDEA_ENVIRONMENT_TYPE does not exist, using default environment type.");
                }

                ideaLogger.LogInformation("Environment type is \"" + environmentType + "\".");
            }
            catch (Exception ex)
            {
                ideaLogger.LogWarning("Determining the type of environment failed with error ", ex);
            }

            return environmentType;
        }

        /// <summary>
        /// Makes the same choice as GetIdeaEnvironmentType, but logs through message templates with
        /// a named placeholder and reports unsupported values at information level instead of
        /// warning.
        /// </summary>
        public string GetIdeaEnvironmentTypeString()
        {
            string environmentType = "production";
            try
            {
                ideaLogger.LogDebug("Configuring according to presence of environment variable IDEA_ENVIRONMENT_TYPE.");

                string envValue = Environment.GetEnvironmentVariable("IDEA_ENVIRONMENT_TYPE");
                // An unset variable is passed to the template as an empty string.
                ideaLogger.LogTrace("IDEA_ENVIRONMENT_TYPE = '{IDEA_ENVIRONMENT_TYPE}'", envValue == null ? "" : envValue);

                if (envValue != null)
                {
                    if (envValue == "development" 
                        || envValue == "automated-testing" 
                        || envValue == "internal-testing" 
                        || envValue == "beta" 
                        || envValue == "production")
                    {
                        // Doubled braces in an interpolated string become literal braces, so the
                        // logger receives the template "{IDEA_ENVIRONMENT_TYPE}" and fills it from
                        // the argument.
                        ideaLogger.LogDebug($"accepting supported value of IDEA_ENVIRONMENT_TYPE '{{IDEA_ENVIRONMENT_TYPE}}'", envValue);
                        environmentType = envValue;
                    }
                    else
                    {
                        ideaLogger.LogInformation($"Unsupported value IDEA_ENVIRONMENT_TYPE '{{IDEA_ENVIRONMENT_TYPE}}')", envValue == null ? "" : envValue);
                    }
                }
                else
                {
                    ideaLogger.LogDebug($"Value IDEA_ENVIRONMENT_TYPE does not exist, using '{{IDEA_ENVIRONMENT_TYPE}}' environment type for the release build without BETA definition", "production");
                    // Reassigns the same default, so a missing variable gives "production" just as
                    // an unsupported one does.
                    environmentType = "production";
                }

                ideaLogger.LogInformation("Environment type is \"" + environmentType + "\".");
            }
            catch (Exception ex)
            {
                ideaLogger.LogWarning("Determining the type of environment failed with error ", ex);
            }

            return environmentType;
        }

        public string GetVersionUrlEnvironmentValue()
        {
            throw new NotImplementedException();
        }

        public string GetAuthUrlEnvironmentValue()
        {
            throw new NotImplementedException();
        }

        public string GetAccountApiUrlEnvironmentValue()
        {
            throw new NotImplementedException();
        }

        public string GetConDesignProposerUrlEnvironmentValue()
        {
            throw new NotImplementedException();
        }

        public string GetMlProxyUrlEnvironmentValue()
        {
            throw new NotImplementedException();
        }

        public string GetTroubleshootingUrlEnvironmentValue()
        {
            throw new NotImplementedException();
        }

        public string GetViewerUrlEnvironmentValue()
        {
            throw new NotImplementedException();
        }
    }
}
