using System;
using System.Linq;
#nullable enable

using PrideZa.UserMprl.Infrastructure.Config;
using PrideZa.UserMprl.Infrastructure.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace PrideZa.UserMprl.Infrastructure;

public class UserMprlContext : DbContext
{
	public DbSet<Table> Tables { get; set; }
	public DbSet<CrossSection> CrossSections { get; set; }
	public DbSet<ComposedCrossSection> ComposedCrossSections { get; set; }
	public DbSet<GeneralCrossSection> GeneralCrossSections { get; set; }

	internal UserMprlContext(DbContextOptions options) : base(options)
	{
	}

	protected override void OnModelCreating(ModelBuilder modelBuilder)
	{
		// Converters are attached to the Guid properties already in the model before the
		// configurations are applied.
		EnsureUsingLowercaseForGuids(modelBuilder);
		base.OnModelCreating(modelBuilder);

		modelBuilder.ApplyConfiguration(new CrossSectionConfig());
		modelBuilder.ApplyConfiguration(new ComposedCrossSectionConfig());
		modelBuilder.ApplyConfiguration(new GeneralCrossSectionConfig());
		modelBuilder.ApplyConfiguration(new GeneralCrossSectionPartConfig());
		modelBuilder.ApplyConfiguration(new GcssStressPointConfig());
	}

	/// <summary>
	/// Makes sure that the guids are used lowercase without {}. E.g. 00112233-4455-6677-8899-aabb0011223344
    /// This is necessary for backward compatibility as the JSON file holding the data before the DB version
    /// used .ToString() method on which case of using the 8-4-4-4-12 format.
	/// </summary>
	/// <param name="modelBuilder"></param>
	private static void EnsureUsingLowercaseForGuids(ModelBuilder modelBuilder)
	{
		// Writes Guids as lowercase 8-4-4-4-12 text without braces and reads stored text back
		// through Guid.Parse, so stored ids match the format the data had before the database.
		var guidConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<Guid, string>(
			v => v.ToString().ToLowerInvariant(),  // Convert Guid to lowercase string when writing to DB
            v => Guid.Parse(v.ToLowerInvariant())  // Convert string to Guid when reading from DB
        );

		// A null Guid is stored as a database null and read back as null; only values that are
		// present are converted.
		var guidNullableConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<Guid?, string>(
			v => (v != null && v.HasValue) ? v.Value.ToString().ToLowerInvariant() : null,  // Convert nullable Guid to lowercase string (or null if no value)
			v => v == null ? null : Guid.Parse(v.ToLowerInvariant())   // Convert string back to nullable Guid
		);

		var entityTypes = modelBuilder.Model.GetEntityTypes().ToList();
		var guidProperties = entityTypes.SelectMany(e => e.GetProperties());

		foreach (var property in guidProperties)
		{
			// A Guid property and a nullable Guid property each need their own converter because
			// their CLR types differ.
			if (property.ClrType == typeof(Guid))
			{
				property.SetValueConverter(guidConverter);
			}

			if (property.ClrType == typeof(Guid?))
			{
				property.SetValueConverter(guidNullableConverter);
			}
		}
	}

	/// <summary>
	/// Releases the SQLite file completely on dispose, so it can be moved or replaced right after
	/// the context is gone.
	/// </summary>
	public override void Dispose()
	{
		// To avoid errors after migration with AppData DBs. 
		// AppData is kept for backward compatibility for one version

		// Save a reference to the connection before disposing the context
		var conn = Database.GetDbConnection();
		// The connection reference is taken before base.Dispose because the Database facade cannot
		// be reached after the context is disposed.
		base.Dispose();
		GC.SuppressFinalize(this);
		// Explicitly release any active connection pool in the Sqlite connection
		conn.Close();
		// Closing alone leaves the pooled handle open; clearing the pools and forcing finalizers
		// lets the file be released.
		Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
		GC.Collect();
		GC.WaitForPendingFinalizers();
	}
}
