/*
 * Moves a user database file from an older file name to a newer one under the application-data
 * folder, one step at a time. Each subclass names its old and new file relative to a shared base
 * folder and supplies the migration itself, while EnsureMigrated or EnsureMigratedAsync decide
 * whether that migration runs. Steps form a chain through PreviousMigration. A step whose target
 * file is missing first asks its predecessor to finish, so the file it reads may have just been
 * produced, and it then migrates only if its source file exists. Helpers copy the old file across
 * or run a probing SQL statement, reporting its failure as false.
 */
using PrideZa.Diagnostics;
using System;
using System.Data.Common;
using System.IO;
using System.Threading.Tasks;

namespace PrideZa.UserMprl.Infrastructure.ManualVersionMigrations
{
    internal abstract class AbstractManualMigration
    {
        protected IIdeaLogger _ideaLogger = IdeaDiagnostics.GetLogger("prideza.usermprl.manualmigration");

        public abstract string NewVersionPath { get; }
        public abstract string OldVersionPath { get; }

        /// <summary>
        /// Both full paths are built from this folder, so the old and new files always sit under
        /// the same application-data subfolder. A relative version path may still contain
        /// subfolders of its own.
        /// </summary>
        protected static string PathBase => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "SYNELIN");

        public string FullNewPath => Path.Combine(PathBase, NewVersionPath);
        public string FullOldPath => Path.Combine(PathBase, OldVersionPath);

        /// <summary>
        /// This migration will only happen after its predecessor if that one is target for migration.
        /// </summary>
        public AbstractManualMigration? PreviousMigration { get; protected set; }

        protected AbstractManualMigration()
        {
        }

        protected AbstractManualMigration(AbstractManualMigration predecessor)
        {
            PreviousMigration = predecessor;
        }

        /// <summary>
        /// Replaces any predecessor set earlier, including one given to the constructor, and
        /// returns this instance, so a chain can be built in one expression.
        /// </summary>
        public AbstractManualMigration PrecededBy(AbstractManualMigration predecessor)
        {
            PreviousMigration = predecessor;
            return this;
        }

        public async Task EnsureMigratedAsync()
        {
            if (File.Exists(FullNewPath))
            {
                _ideaLogger.LogInformation($"EnsureMigrated: target db file '{NewVersionPath}' exists.");
                return;
            }

            // Runs before the old-file check so that a predecessor can create the very file this
            // step reads.
            if (PreviousMigration is not null)
            {
                await PreviousMigration.EnsureMigratedAsync();
            }

            // If neither file exists after the predecessor ran, nothing happens and nothing is
            // logged. Example: with a V0-to-V1 step as predecessor of V1-to-V2 and only the V0
            // file present, the predecessor creates the V1 file, which this check then finds.
            if (File.Exists(FullOldPath))
            {
                _ideaLogger.LogInformation($"EnsureMigrated: '{OldVersionPath}' => '{NewVersionPath}' migrating...");
                await MigrateAsync();
                _ideaLogger.LogInformation($"EnsureMigrated: '{OldVersionPath}' => '{NewVersionPath}' migration done");
                return;
            }

        }

        public void EnsureMigrated()
        {
            if (File.Exists(FullNewPath))
            {
                _ideaLogger.LogInformation($"EnsureMigrated: target db file '{NewVersionPath}' exists.");
                return;
            }

            if (PreviousMigration is not null)
            {
                PreviousMigration.EnsureMigrated();
            }

            if (File.Exists(FullOldPath))
            {
                _ideaLogger.LogInformation($"EnsureMigrated: '{OldVersionPath}' => '{NewVersionPath}' migrating...");
                Migrate();
                _ideaLogger.LogInformation($"EnsureMigrated: '{OldVersionPath}' => '{NewVersionPath}' migration done");
                return;
            }
                
        }

        protected void CopyToNewPath()
        {
            _ideaLogger.LogInformation($"EnsureMigrated: copying '{OldVersionPath}' to '{NewVersionPath}'.");
            // The directory is created first because the new relative path may name a folder that
            // does not exist yet. File.Copy without an overwrite flag throws if the target file
            // already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FullNewPath)!);
            File.Copy(FullOldPath, FullNewPath);
        }

        protected async Task<bool> TryExecuteQueryAsync(DbConnection connection, string query)
        {
            try
            {
                // A closed connection is opened here and left open afterwards. Any exception,
                // including one from opening, is swallowed and logged at debug level, so callers
                // can use the result as a yes/no probe.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    await connection.OpenAsync();
                }

                using var command = connection.CreateCommand();
                command.CommandText = query;
                _ideaLogger.LogDebug($"Executing query: {query}");

                await command.ExecuteNonQueryAsync();
                return true;
            }
            catch (Exception ex)
            {
                _ideaLogger.LogDebug($"Execution failed: {ex.Message}");
                return false;
            }
        }

        protected bool TryExecuteQuery(DbConnection connection, string query)
        {
            try
            {
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }

                using var command = connection.CreateCommand();
                command.CommandText = query;
                _ideaLogger.LogDebug($"Executing query: {query}");

                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                _ideaLogger.LogDebug($"Execution failed: {ex.Message}");
                return false;
            }
        }

        public abstract void Migrate();
        public abstract Task MigrateAsync();
    }
}
