using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using PrideZa.UserMprl;
using PrideZa.UserMprl.Infrastructure;
using PrideZa.UserMprl.Infrastructure.Entities;
using Xunit;

namespace ZalveVan.Tests.Part051
{
    [CollectionDefinition(nameof(UserMprlDatabaseTests), DisableParallelization = true)]
    public class UserMprlDatabaseCollection
    {
    }

    /// <summary>
    /// The user's library lives under the user's application data, which these tests point at a folder
    /// of their own (XDG_CONFIG_HOME) while they run alone.
    /// </summary>
    [Collection(nameof(UserMprlDatabaseTests))]
    public class UserMprlDatabaseTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("usermprl").FullName;
        private readonly string previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public UserMprlDatabaseTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
            SqliteConnection.ClearAllPools();
            Directory.Delete(dir, true);
        }

        private static readonly Guid ShapeI = Guid.Parse("9f73f6c5-2e7b-481d-9a3f-f1f7731ad07b");

        [Fact]
        public void AUserCrossSectionIsAddedQueriedAndRemoved()
        {
            var service = new AppDataUserMprlDatabaseService();
            try
            {
                Assert.True(File.Exists(Path.Combine(dir, "SYNELIN", "user_mprl_v3.sqlite")));

                var table = new Table { Id = Guid.NewGuid(), Name = "My I", ShapeId = ShapeI };
                service.TableRepository.Add(table).Wait();
                var css = new CrossSection { Id = Guid.NewGuid(), Name = "I 300", Table = table, Shape = new Shape { TypeId = ShapeI, Data = "{\"Height\":0.3}" } };
                service.CssRepository.Add(css).Wait();

                var byShape = service.CssQueryService.GetAllByShape(ShapeI).Result;
                Assert.Equal("I 300", byShape.Single().Name);
                Assert.Equal(table.Id, service.CssQueryService.GetAllByTable(table.Id).Result.Single().Table.Id);
                Assert.Equal("{\"Height\":0.3}", service.CssQueryService.GetByName("I 300").Result.Shape.Data);
                Assert.Empty(service.CssQueryService.GetAllByShape(Guid.NewGuid()).Result);

                Assert.True(service.CssRepository.Remove(css).Result);
                Assert.Null(service.CssQueryService.GetByName("I 300").Result);
                // A second section of a taken name is refused by the database.
                service.CssRepository.Add(new CrossSection { Id = Guid.NewGuid(), Name = "I 400", TableId = table.Id, Shape = new Shape { TypeId = ShapeI, Data = "{}" } }).Wait();
                Assert.ThrowsAny<DbUpdateException>(() => service.CssRepository.Add(new CrossSection { Id = Guid.NewGuid(), Name = "I 400", TableId = table.Id, Shape = new Shape { TypeId = ShapeI, Data = "{}" } }).GetAwaiter().GetResult());
            }
            finally
            {
                service.Dispose();
            }
        }

        [Fact]
        public void AFileOfTheFirstVersionIsMigratedAndRead()
        {
            string folder = Path.Combine(dir, "SYNELIN");
            Directory.CreateDirectory(folder);
            string v1 = Path.Combine(folder, "user_mprl.sqlite");
            var options = new DbContextOptionsBuilder<UserMprlContext>().UseSqlite($"Data Source={v1};").Options;
            using (var old = new UserMprlContext(options))
            {
                old.GetService<IMigrator>().Migrate("20240601000000_InitialCreate");
                var command = old.Database.GetDbConnection().CreateCommand();
                command.CommandText = "INSERT INTO Tables (Id, Name, ShapeId, TempId) VALUES ($table, 'Old I', $shape, $temp);"
                    + "INSERT INTO CrossSections (Id, Name, Table_Id, Shape_TypeId, Shape_Data) VALUES ($css, 'IPE 220', $table, $shape, '{}');";
                string table = Guid.NewGuid().ToString();
                command.Parameters.Add(new SqliteParameter("$table", table));
                command.Parameters.Add(new SqliteParameter("$shape", ShapeI.ToString()));
                command.Parameters.Add(new SqliteParameter("$temp", Guid.NewGuid().ToString()));
                command.Parameters.Add(new SqliteParameter("$css", Guid.NewGuid().ToString()));
                old.Database.OpenConnection();
                command.ExecuteNonQuery();
            }

            var service = new AppDataUserMprlDatabaseService();
            try
            {
                Assert.True(File.Exists(Path.Combine(folder, "user_mprl_v2.sqlite")));
                CrossSection css = service.CssQueryService.GetByName("IPE 220").Result;
                Assert.Equal("Old I", css.Table.Name);
                Assert.Equal(ShapeI, css.Shape.TypeId);
            }
            finally
            {
                service.Dispose();
            }
        }
    }
}
