using System.IO;
using System.Threading.Tasks;
using PrideZa.UserMprl.Infrastructure.ManualVersionMigrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;

namespace PrideZa.UserMprl.Infrastructure;

public class UserMprlContextFactory: IDesignTimeDbContextFactory<UserMprlContext>, IDbContextFactory<UserMprlContext>
{
	private readonly bool _isReadonly;

	/// <summary>
	/// Upgrades run oldest first: V1 to V2, then V2 to V3, and FullNewPath comes from the newest
	/// one.
	/// </summary>
	private readonly AbstractManualMigration _latestMigration = new ManualMigration_V2ToV3()
		.PrecededBy(new ManualMigration_V1ToV2());

	public UserMprlContextFactory() : this(false) { }

	public UserMprlContextFactory(bool isReadonly)
	{
		_isReadonly = isReadonly;
	}
	
	public UserMprlContext CreateDbContext()
	{
		return CreateDbContextCore(true);
	}

	/// <summary>
	/// The design-time entry point skips Migrate so tooling gets a context without changing the
	/// schema.
	/// </summary>
	public UserMprlContext CreateDbContext(string[] args)
	{
		return CreateDbContextCore(false);
	}

	public Task<UserMprlContext> CreateDbContextAsync()
	{
		return CreateDbContextCoreAsync(true);
	}

	private UserMprlContext CreateDbContextCore(bool applyMigrations)
	{
		// Older library versions are upgraded before the path is read, so the context always opens
		// the newest file.
		_latestMigration?.EnsureMigrated();
		// this makes sure we always use the full path
		var dbPath = _latestMigration.FullNewPath;
		
		var connectionString = $"Data Source={dbPath};";
		if (_isReadonly)
		{
			// In read-only mode Migrate is skipped, since it would need to write.
			connectionString += $"Mode=ReadOnly;";
		}

		// Ensure the folder exists before Sqlite tries to create the DB file
		var dir = Path.GetDirectoryName(dbPath);
		// SQLite creates a missing database file but not its parent folder.
		if (!Directory.Exists(dir))
		{
			Directory.CreateDirectory(dir);
		}

		var optionsBuilder = new DbContextOptionsBuilder<UserMprlContext>()
			.UseSqlite(connectionString)
			.LogTo(e => {}, Microsoft.Extensions.Logging.LogLevel.Information);

		var ctx = new UserMprlContext(optionsBuilder.Options);
		if (applyMigrations && !_isReadonly)
		{
			ctx.Database.Migrate();
		}
		return ctx;
	}

	private async Task<UserMprlContext> CreateDbContextCoreAsync(bool applyMigrations)
	{
		// Same steps as the synchronous path, with the upgrade and Migrate awaited.
		await _latestMigration.EnsureMigratedAsync();
		// this makes sure we always use the full path
		var dbPath = _latestMigration.FullNewPath;

		var connectionString = $"Data Source={dbPath};";
		if (_isReadonly)
		{
			connectionString += $"Mode=ReadOnly;";
		}

		// Ensure the folder exists before Sqlite tries to create the DB file
		var dir = Path.GetDirectoryName(dbPath);
		if (!Directory.Exists(dir))
		{
			Directory.CreateDirectory(dir);
		}

		var optionsBuilder = new DbContextOptionsBuilder<UserMprlContext>()
			.UseSqlite(connectionString)
			.LogTo(e => { }, Microsoft.Extensions.Logging.LogLevel.Information);

		var ctx = new UserMprlContext(optionsBuilder.Options);
		if (applyMigrations && !_isReadonly)
		{
			await ctx.Database.MigrateAsync();
		}
		return ctx;
	}
}
