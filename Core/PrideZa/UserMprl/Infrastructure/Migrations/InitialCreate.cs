using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace PrideZa.UserMprl.Infrastructure.Migrations
{
  /// <summary>
  /// The user's library as the earlier database library made it (UpdateEF8To9
  /// follows it): its tables, the tables' second key TempId that the general
  /// sections point to, and the reference each parametric section kept to its parent.
  /// </summary>
  [DbContext(typeof(UserMprlContext))]
  [Migration("20240601000000_InitialCreate")]
  public class InitialCreate : Migration
  {
    protected override void Up(MigrationBuilder migrationBuilder)
    {
      migrationBuilder.CreateTable(
        name: "Tables",
        columns: table => new
        {
          Id = table.Column<string>(type: "TEXT", nullable: false),
          Name = table.Column<string>(type: "TEXT", nullable: false),
          ShapeId = table.Column<string>(type: "TEXT", nullable: false),
          TempId = table.Column<string>(type: "TEXT", nullable: false),
        },
        constraints: table =>
        {
          table.PrimaryKey("PK_Tables", x => x.Id);
          table.UniqueConstraint("AK_Tables_TempId", x => x.TempId);
        });

      migrationBuilder.CreateTable(
        name: "ComposedCrossSections",
        columns: table => new
        {
          Id = table.Column<string>(type: "TEXT", nullable: false),
          Name = table.Column<string>(type: "TEXT", nullable: false),
          Shape_TypeId = table.Column<string>(type: "TEXT", nullable: false),
          Shape_Data = table.Column<string>(type: "TEXT", nullable: false),
          Component_MprlElementName = table.Column<string>(type: "TEXT", nullable: true),
          Component_MprlTableId = table.Column<string>(type: "TEXT", nullable: true),
          Component_UserCssId = table.Column<string>(type: "TEXT", nullable: true),
        },
        constraints: table => table.PrimaryKey("PK_ComposedCrossSections", x => x.Id));

      migrationBuilder.CreateTable(
        name: "CrossSections",
        columns: table => new
        {
          Id = table.Column<string>(type: "TEXT", nullable: false),
          Name = table.Column<string>(type: "TEXT", nullable: false),
          Table_Id = table.Column<string>(type: "TEXT", nullable: false),
          Shape_TypeId = table.Column<string>(type: "TEXT", nullable: false),
          Shape_Data = table.Column<string>(type: "TEXT", nullable: false),
          Parent_MprlElementName = table.Column<string>(type: "TEXT", nullable: true),
          Parent_MprlTableId = table.Column<string>(type: "TEXT", nullable: true),
          Parent_UserCssId = table.Column<string>(type: "TEXT", nullable: true),
        },
        constraints: table =>
        {
          table.PrimaryKey("PK_CrossSections", x => x.Id);
          table.ForeignKey("FK_CrossSections_Tables_Table_Id", x => x.Table_Id, "Tables", "Id", onDelete: ReferentialAction.Cascade);
        });

      migrationBuilder.CreateTable(
        name: "GeneralCrossSections",
        columns: table => new
        {
          Id = table.Column<string>(type: "TEXT", nullable: false),
          Name = table.Column<string>(type: "TEXT", nullable: false),
          TableId = table.Column<string>(type: "TEXT", nullable: false),
          A = table.Column<double>(type: "REAL", nullable: false),
          Alpha = table.Column<double>(type: "REAL", nullable: false),
          Av1 = table.Column<double>(type: "REAL", nullable: false),
          Av2 = table.Column<double>(type: "REAL", nullable: false),
          Cgx = table.Column<double>(type: "REAL", nullable: false),
          Cgy = table.Column<double>(type: "REAL", nullable: false),
          I1 = table.Column<double>(type: "REAL", nullable: false),
          I2 = table.Column<double>(type: "REAL", nullable: false),
          It = table.Column<double>(type: "REAL", nullable: false),
          Iw = table.Column<double>(type: "REAL", nullable: false),
          Ix = table.Column<double>(type: "REAL", nullable: false),
          Ixy = table.Column<double>(type: "REAL", nullable: false),
          Iy = table.Column<double>(type: "REAL", nullable: false),
          PaintingSurface = table.Column<double>(type: "REAL", nullable: false),
          Rg1 = table.Column<double>(type: "REAL", nullable: false),
          Rg2 = table.Column<double>(type: "REAL", nullable: false),
          Rgx = table.Column<double>(type: "REAL", nullable: false),
          Rgy = table.Column<double>(type: "REAL", nullable: false),
          Sx = table.Column<double>(type: "REAL", nullable: false),
          Sy = table.Column<double>(type: "REAL", nullable: false),
          Wel1 = table.Column<double>(type: "REAL", nullable: false),
          Wel2 = table.Column<double>(type: "REAL", nullable: false),
          Wpl1 = table.Column<double>(type: "REAL", nullable: false),
          Wpl2 = table.Column<double>(type: "REAL", nullable: false),
          X0 = table.Column<double>(type: "REAL", nullable: false),
          Y0 = table.Column<double>(type: "REAL", nullable: false),
        },
        constraints: table =>
        {
          table.PrimaryKey("PK_GeneralCrossSections", x => x.Id);
          table.ForeignKey("FK_GeneralCrossSections_Tables_TableId", x => x.TableId, "Tables", "TempId", onDelete: ReferentialAction.Cascade);
        });

      migrationBuilder.CreateTable(
        name: "GcssStressPoint",
        columns: table => new
        {
          GeneralCrossSectionId = table.Column<string>(type: "TEXT", nullable: false),
          Id = table.Column<int>(type: "INTEGER", nullable: false),
          CssPartId = table.Column<int>(type: "INTEGER", nullable: false),
          CssPartInsertPoint = table.Column<int>(type: "INTEGER", nullable: false),
          Index = table.Column<int>(type: "INTEGER", nullable: false),
          OffsetY = table.Column<double>(type: "REAL", nullable: false),
          OffsetZ = table.Column<double>(type: "REAL", nullable: false),
          PointType = table.Column<string>(type: "TEXT", nullable: false),
          SectionAngle = table.Column<double>(type: "REAL", nullable: false),
          UserDefined = table.Column<bool>(type: "INTEGER", nullable: false),
        },
        constraints: table =>
        {
          table.PrimaryKey("PK_GcssStressPoint", x => new { x.GeneralCrossSectionId, x.Id });
          table.ForeignKey("FK_GcssStressPoint_GeneralCrossSections_GeneralCrossSectionId", x => x.GeneralCrossSectionId, "GeneralCrossSections", "Id", onDelete: ReferentialAction.Cascade);
        });

      migrationBuilder.CreateTable(
        name: "GeneralCrossSectionPart",
        columns: table => new
        {
          GeneralCrossSectionId = table.Column<string>(type: "TEXT", nullable: false),
          Id = table.Column<int>(type: "INTEGER", nullable: false),
          Name = table.Column<string>(type: "TEXT", nullable: false),
          Shape_TypeId = table.Column<string>(type: "TEXT", nullable: false),
          Shape_Data = table.Column<string>(type: "TEXT", nullable: false),
          CustomMeshSize = table.Column<bool>(type: "INTEGER", nullable: false),
          InsertPointID = table.Column<int>(type: "INTEGER", nullable: false),
          InsertionPointRotation = table.Column<double>(type: "REAL", nullable: false),
          MeshSize = table.Column<double>(type: "REAL", nullable: false),
          MirrorY = table.Column<bool>(type: "INTEGER", nullable: false),
          MirrorZ = table.Column<bool>(type: "INTEGER", nullable: false),
          NextComponentID = table.Column<int>(type: "INTEGER", nullable: false),
          OffsetY = table.Column<double>(type: "REAL", nullable: false),
          OffsetZ = table.Column<double>(type: "REAL", nullable: false),
          PrevComponentID = table.Column<int>(type: "INTEGER", nullable: false),
          RelatedComponentID = table.Column<int>(type: "INTEGER", nullable: false),
          Rotation = table.Column<double>(type: "REAL", nullable: false),
          ZeroPointID = table.Column<int>(type: "INTEGER", nullable: false),
        },
        constraints: table =>
        {
          table.PrimaryKey("PK_GeneralCrossSectionPart", x => new { x.GeneralCrossSectionId, x.Id });
          table.ForeignKey("FK_GeneralCrossSectionPart_GeneralCrossSections_GeneralCrossSectionId", x => x.GeneralCrossSectionId, "GeneralCrossSections", "Id", onDelete: ReferentialAction.Cascade);
        });

      migrationBuilder.CreateIndex(name: "IX_ComposedCrossSections_Name", table: "ComposedCrossSections", column: "Name", unique: true);
      migrationBuilder.CreateIndex(name: "IX_CrossSections_Name", table: "CrossSections", column: "Name", unique: true);
      migrationBuilder.CreateIndex(name: "IX_CrossSections_Table_Id", table: "CrossSections", column: "Table_Id");
      migrationBuilder.CreateIndex(name: "IX_GeneralCrossSections_Name", table: "GeneralCrossSections", column: "Name", unique: true);
      migrationBuilder.CreateIndex(name: "IX_GeneralCrossSections_TableId", table: "GeneralCrossSections", column: "TableId");
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
      migrationBuilder.DropTable(name: "ComposedCrossSections");
      migrationBuilder.DropTable(name: "CrossSections");
      migrationBuilder.DropTable(name: "GcssStressPoint");
      migrationBuilder.DropTable(name: "GeneralCrossSectionPart");
      migrationBuilder.DropTable(name: "GeneralCrossSections");
      migrationBuilder.DropTable(name: "Tables");
    }
  }
}
