using System.Threading.Tasks;

namespace PrideZa.UserMprl.Infrastructure.ManualVersionMigrations
{
  /// <summary>
  /// The user's library of the second version (written by the earlier database library) goes to the
  /// third version's file as it is; opening it then applies the schema update (UpdateEF8To9).
  /// </summary>
  internal class ManualMigration_V2ToV3 : AbstractManualMigration
  {
    public override string NewVersionPath => "user_mprl_v3.sqlite";

    public override string OldVersionPath => "user_mprl_v2.sqlite";

    public override void Migrate()
    {
      CopyToNewPath();
    }

    public override Task MigrateAsync()
    {
      CopyToNewPath();
      return Task.CompletedTask;
    }
  }
}
