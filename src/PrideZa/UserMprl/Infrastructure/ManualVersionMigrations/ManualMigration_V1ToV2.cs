using PrideZa.Diagnostics;
using Microsoft.Data.Sqlite;
using System;
using System.Data.Common;
using System.Threading.Tasks;

namespace PrideZa.UserMprl.Infrastructure.ManualVersionMigrations
{
    internal class ManualMigration_V1ToV2 : AbstractManualMigration
    {
        /// <summary>
        /// Both paths are relative to PathBase.
        /// </summary>
        public override string NewVersionPath => "user_mprl_v2.sqlite";
        public override string OldVersionPath => "user_mprl.sqlite";

        public override void Migrate()
        {
            // The old file is opened read-only, so probing it can never change the user's original
            // database.
            var connectionString = $"Data Source={FullOldPath};Mode=ReadOnly;";
            using var connection = new SaferSQLiteConnection(connectionString);
            connection.Open();

            // V2 created in the same build as V1 had Parent_MprlElementName column,
            // nobody ever marked the json's with version 2, so we look for that column to identify version 2,
            // which has incorrectly not been recognized by migrations before.
            var testQuery = "Select Parent_MprlElementName FROM CrossSections Limit 1";
            // A false result can mean the column is missing or that the query failed for some
            // other reason; in both cases nothing is copied.
            var isV2 = TryExecuteQuery(connection , testQuery);

            if (isV2)
            {
                // The connection is disposed before copying so the source file is no longer held
                // open while it is copied.
                connection.Dispose();
                CopyToNewPath();
                return;
            }
            else
            {
                // A file that is not V2 is left alone, so no V2 file is created and the context
                // will start with a fresh database.
                connection.Dispose();
            }
        }

        public override async Task MigrateAsync()
        {
            // V2 created in the same build as V1 had Parent_MprlElementName column,
            // nobody ever marked the json's with version 2, so we look for that column to identify version 2,
            // which has incorrectly not been recognized by migrations before.

            var connectionString = $"Data Source={FullOldPath};Mode=ReadOnly;";
            using var connection = new SaferSQLiteConnection(connectionString);
            await connection.OpenAsync();

            var testQuery = "Select Parent_MprlElementName FROM CrossSections Limit 1";
            var isV2 = await TryExecuteQueryAsync(connection, testQuery);

            if (isV2)
            {
                connection.Dispose();
                CopyToNewPath();
                return;
            }
            else
            {
                connection.Dispose();
            }
        }
    }
}
