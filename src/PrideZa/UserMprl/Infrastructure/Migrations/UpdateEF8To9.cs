/*
 * Repoints the foreign key from GeneralCrossSections.TableId away from the Tables.TempId alternate
 * key and onto the Tables primary key Id, then removes TempId. The steps run in a fixed order. Up
 * must drop the foreign key before the unique constraint and column it depends on, and may re-add
 * the key only after TempId is gone. Down mirrors this: it recreates TempId and its unique
 * constraint before pointing the foreign key back at it. BuildTargetModel describes the whole
 * model as it stands after Up. That model has six entity types, owned Shape and CrossSectionRef
 * values stored in their owners' tables, and cascading deletes from Tables down to parts and
 * stress points.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace PrideZa.UserMprl.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(UserMprlContext))]
    [Migration("20250908132804_UpdateEF8To9")]
    public class UpdateEF8To9 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The existing constraint references Tables.TempId, as Down shows, so it is removed
            // first. The unique constraint and the column below cannot be dropped while a foreign
            // key still depends on them.
            migrationBuilder.DropForeignKey(
                name: "FK_GeneralCrossSections_Tables_TableId",
                table: "GeneralCrossSections");

            // The AK_ prefix is the name EF gives an alternate key. TempId needed this unique
            // constraint to be a foreign key target, and with that dependent gone it can be
            // dropped ahead of the column.
            migrationBuilder.DropUniqueConstraint(
                name: "AK_Tables_TempId",
                table: "Tables");

            // The TempId values are discarded here and nothing copies them into Id. Existing
            // GeneralCrossSections.TableId values therefore satisfy the constraint re-added below
            // only where they already equal a Tables.Id.
            migrationBuilder.DropColumn(
                name: "TempId",
                table: "Tables");

            // The constraint name is reused, but the principal column is now Id, which matches the
            // target model where Table's only key is Id. Cascade means deleting a Tables row also
            // deletes the GeneralCrossSections rows that reference it.
            migrationBuilder.AddForeignKey(
                name: "FK_GeneralCrossSections_Tables_TableId",
                table: "GeneralCrossSections",
                column: "TableId",
                principalTable: "Tables",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint that Up created on Id is dropped so it can be recreated against
            // TempId once that column exists again.
            migrationBuilder.DropForeignKey(
                name: "FK_GeneralCrossSections_Tables_TableId",
                table: "GeneralCrossSections");

            // TempId is non-nullable, so rows already in Tables receive the defaultValue given
            // here when the column is added. The Guid is stored in a TEXT column.
            migrationBuilder.AddColumn<Guid>(
                name: "TempId",
                table: "Tables",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // A unique constraint is required before TempId can serve as the principal column of
            // the foreign key added next.
            migrationBuilder.AddUniqueConstraint(
                name: "AK_Tables_TempId",
                table: "Tables",
                column: "TempId");

            // TableId values are not rewritten, so they only satisfy this constraint where they
            // match a TempId value.
            migrationBuilder.AddForeignKey(
                name: "FK_GeneralCrossSections_Tables_TableId",
                table: "GeneralCrossSections",
                column: "TableId",
                principalTable: "Tables",
                principalColumn: "TempId",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// EF reads this as the model this migration produces, so it must agree with Up. Here that
        /// means Table has no TempId and GeneralCrossSection's Table relationship targets Id.
        /// </summary>
        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation("ProductVersion", "9.0.8");

            // Each entity is configured in two passes: scalar properties, keys and indexes here,
            // then owned types and relationships further down.
            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.ComposedCrossSection", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The unique index on Name rejects two composed cross sections with the same
                    // name. CrossSection and GeneralCrossSection carry the same rule for their own
                    // tables.
                    b.HasIndex("Name")
                        .IsUnique();

                    b.ToTable("ComposedCrossSections", (string)null);
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.CrossSection", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // CrossSection's TableId maps to a column named Table_Id.
                    // GeneralCrossSection's TableId keeps the default column name TableId, which
                    // is the column Up re-keys.
                    b.Property<string>("TableId")
                        .IsRequired()
                        .HasColumnType("TEXT")
                        .HasColumnName("Table_Id");

                    b.HasKey("Id");

                    b.HasIndex("Name")
                        .IsUnique();

                    // This non-unique index supports lookups and cascades through the TableId
                    // foreign key.
                    b.HasIndex("TableId");

                    b.ToTable("CrossSections", (string)null);
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GcssStressPoint", b =>
                {
                    // GeneralCrossSectionId is both the first half of the key and the foreign key
                    // to the owning general cross section configured further down.
                    b.Property<string>("GeneralCrossSectionId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    b.Property<int>("CssPartId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("CssPartInsertPoint")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<double>("OffsetY")
                        .HasColumnType("REAL");

                    b.Property<double>("OffsetZ")
                        .HasColumnType("REAL");

                    b.Property<string>("PointType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<double>("SectionAngle")
                        .HasColumnType("REAL");

                    b.Property<bool>("UserDefined")
                        .HasColumnType("INTEGER");

                    // The key is composite and Id has no ValueGeneratedOnAdd, so the code creating
                    // a point must assign Id itself. Id only needs to be unique within one cross
                    // section, so sections A and B can each hold a point with Id 1.
                    b.HasKey("GeneralCrossSectionId", "Id");

                    b.ToTable("GcssStressPoint", (string)null);
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", b =>
                {
                    // The double and bool properties below are value types, so their columns are
                    // non-nullable without IsRequired. Only the string properties need it.
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<double>("A")
                        .HasColumnType("REAL");

                    b.Property<double>("Alpha")
                        .HasColumnType("REAL");

                    b.Property<double>("Av1")
                        .HasColumnType("REAL");

                    b.Property<double>("Av2")
                        .HasColumnType("REAL");

                    b.Property<double>("Cgx")
                        .HasColumnType("REAL");

                    b.Property<double>("Cgy")
                        .HasColumnType("REAL");

                    b.Property<double>("I1")
                        .HasColumnType("REAL");

                    b.Property<double>("I2")
                        .HasColumnType("REAL");

                    b.Property<double>("It")
                        .HasColumnType("REAL");

                    b.Property<double>("Iw")
                        .HasColumnType("REAL");

                    b.Property<double>("Ix")
                        .HasColumnType("REAL");

                    b.Property<double>("Ixy")
                        .HasColumnType("REAL");

                    b.Property<double>("Iy")
                        .HasColumnType("REAL");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<double>("PaintingSurface")
                        .HasColumnType("REAL");

                    b.Property<double>("Rg1")
                        .HasColumnType("REAL");

                    b.Property<double>("Rg2")
                        .HasColumnType("REAL");

                    b.Property<double>("Rgx")
                        .HasColumnType("REAL");

                    b.Property<double>("Rgy")
                        .HasColumnType("REAL");

                    b.Property<double>("Sx")
                        .HasColumnType("REAL");

                    b.Property<double>("Sy")
                        .HasColumnType("REAL");

                    // TableId is the required dependent column of the relationship that Up moves
                    // from Tables.TempId to Tables.Id.
                    b.Property<string>("TableId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<double>("Wel1")
                        .HasColumnType("REAL");

                    b.Property<double>("Wel2")
                        .HasColumnType("REAL");

                    b.Property<double>("Wpl1")
                        .HasColumnType("REAL");

                    b.Property<double>("Wpl2")
                        .HasColumnType("REAL");

                    b.Property<double>("X0")
                        .HasColumnType("REAL");

                    b.Property<double>("Y0")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    b.HasIndex("Name")
                        .IsUnique();

                    // This index serves the TableId foreign key, the same way the CrossSection
                    // index does.
                    b.HasIndex("TableId");

                    b.ToTable("GeneralCrossSections", (string)null);
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSectionPart", b =>
                {
                    b.Property<string>("GeneralCrossSectionId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CustomMeshSize")
                        .HasColumnType("INTEGER");

                    b.Property<int>("InsertPointID")
                        .HasColumnType("INTEGER");

                    b.Property<double>("InsertionPointRotation")
                        .HasColumnType("REAL");

                    b.Property<double>("MeshSize")
                        .HasColumnType("REAL");

                    b.Property<bool>("MirrorY")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("MirrorZ")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("NextComponentID")
                        .HasColumnType("INTEGER");

                    b.Property<double>("OffsetY")
                        .HasColumnType("REAL");

                    b.Property<double>("OffsetZ")
                        .HasColumnType("REAL");

                    b.Property<int>("PrevComponentID")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RelatedComponentID")
                        .HasColumnType("INTEGER");

                    b.Property<double>("Rotation")
                        .HasColumnType("REAL");

                    b.Property<int>("ZeroPointID")
                        .HasColumnType("INTEGER");

                    // Parts follow the stress-point pattern: a composite key, with Id unique only
                    // within one GeneralCrossSection and assigned by the caller.
                    b.HasKey("GeneralCrossSectionId", "Id");

                    b.ToTable("GeneralCrossSectionPart", (string)null);
                });

            // After Up, Id is the only key on Table, and it is what both the CrossSection and the
            // GeneralCrossSection relationships point at. ShapeId is a required string with no
            // relationship configured.
            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.Table", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ShapeId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Tables", (string)null);
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.ComposedCrossSection", b =>
                {
                    // The owned Shape is mapped to the owner's own table, so Data and TypeId
                    // become extra columns of each ComposedCrossSections row. By EF's naming
                    // convention they are named like Shape_Data. The shadow key
                    // ComposedCrossSectionId is the owner's Id.
                    b.OwnsOne("PrideZa.UserMprl.Infrastructure.Entities.Shape", "Shape", b1 =>
                        {
                            b1.Property<string>("ComposedCrossSectionId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Data")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.Property<string>("TypeId")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.HasKey("ComposedCrossSectionId");

                            b1.ToTable("ComposedCrossSections", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("ComposedCrossSectionId");
                        });

                    // None of the Component properties is marked IsRequired, so MprlElementName,
                    // MprlTableId and UserCssId may each be null even though the navigation itself
                    // is required below.
                    b.OwnsOne("PrideZa.UserMprl.Infrastructure.Entities.CrossSectionRef", "Component", b1 =>
                        {
                            b1.Property<string>("ComposedCrossSectionId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("MprlElementName")
                                .HasColumnType("TEXT");

                            b1.Property<string>("MprlTableId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("UserCssId")
                                .HasColumnType("TEXT");

                            b1.HasKey("ComposedCrossSectionId");

                            b1.ToTable("ComposedCrossSections", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("ComposedCrossSectionId");
                        });

                    // Required owned navigations mean a ComposedCrossSection is always expected to
                    // carry both a Component and a Shape.
                    b.Navigation("Component")
                        .IsRequired();

                    b.Navigation("Shape")
                        .IsRequired();
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.CrossSection", b =>
                {
                    // WithMany() has no argument because Table has no collection navigation back
                    // to its cross sections. Deleting a Table cascades to them.
                    b.HasOne("PrideZa.UserMprl.Infrastructure.Entities.Table", "Table")
                        .WithMany()
                        .HasForeignKey("TableId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.OwnsOne("PrideZa.UserMprl.Infrastructure.Entities.Shape", "Shape", b1 =>
                        {
                            b1.Property<string>("CrossSectionId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Data")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.Property<string>("TypeId")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.HasKey("CrossSectionId");

                            b1.ToTable("CrossSections", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("CrossSectionId");
                        });

                    b.Navigation("Shape")
                        .IsRequired();

                    b.Navigation("Table");
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GcssStressPoint", b =>
                {
                    // The name StressPoints pairs this relationship with the collection navigation
                    // declared on GeneralCrossSection at the end of the model.
                    b.HasOne("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", "GeneralCrossSection")
                        .WithMany("StressPoints")
                        .HasForeignKey("GeneralCrossSectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("GeneralCrossSection");
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", b =>
                {
                    // This is the relationship whose database constraint Up rebuilds. With no
                    // principal key named, it targets Table's primary key Id.
                    b.HasOne("PrideZa.UserMprl.Infrastructure.Entities.Table", "Table")
                        .WithMany()
                        .HasForeignKey("TableId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Table");
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSectionPart", b =>
                {
                    b.HasOne("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", "GeneralCrossSection")
                        .WithMany("Parts")
                        .HasForeignKey("GeneralCrossSectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // The owner has a two-part key, so the owned Shape has a matching two-part
                    // shadow key and foreign key. Each part's name joins the owner type name with
                    // a key property name.
                    b.OwnsOne("PrideZa.UserMprl.Infrastructure.Entities.Shape", "Shape", b1 =>
                        {
                            b1.Property<string>("GeneralCrossSectionPartGeneralCrossSectionId")
                                .HasColumnType("TEXT");

                            b1.Property<int>("GeneralCrossSectionPartId")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Data")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.Property<string>("TypeId")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.HasKey("GeneralCrossSectionPartGeneralCrossSectionId", "GeneralCrossSectionPartId");

                            b1.ToTable("GeneralCrossSectionPart", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("GeneralCrossSectionPartGeneralCrossSectionId", "GeneralCrossSectionPartId");
                        });

                    b.Navigation("GeneralCrossSection");

                    b.Navigation("Shape")
                        .IsRequired();
                });

            // Parts and StressPoints are the collection sides of the two cascading relationships
            // above. Deleting a GeneralCrossSection removes its parts and stress points, and
            // deleting a Table reaches them through this chain.
            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", b =>
                {
                    b.Navigation("Parts");

                    b.Navigation("StressPoints");
                });
        }
    }
}
