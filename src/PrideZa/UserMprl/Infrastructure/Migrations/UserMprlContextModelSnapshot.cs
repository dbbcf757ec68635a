/*
 * Describes the current EF Core model of UserMprlContext for SQLite, covering six entity tables
 * and their columns, keys, indexes, owned value types and relationships. EF Core compares this
 * snapshot with the model whenever a new migration is added, and the tools rewrite the file at
 * that point, so model changes belong in the entity configuration and not here. BuildModel visits
 * each entity more than once. The first pass declares scalar properties, keys, indexes and table
 * names. A second pass adds relationships and owned types, and a last pass pairs up collection
 * navigations. Deletes cascade from a Table to its cross sections and from a general cross section
 * to its parts and stress points.
 */
#pragma warning disable CS0618 // Type or member is obsolete
using System;
using PrideZa.UserMprl.Infrastructure;
using PrideZa.UserMprl.Infrastructure.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace PrideZa.UserMprl.Infrastructure.Migrations
{
    [DbContext(typeof(UserMprlContext))]
    partial class UserMprlContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Entity types and properties are named by strings, not CLR types, so the snapshot keeps
        /// compiling even after the entity classes change shape.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "9.0.8");

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.ComposedCrossSection", b =>
                {
                    b.Property<string>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Unique index: saving a second composed cross section with an equal Name
                    // fails with a constraint error at the database. The same rule holds for
                    // CrossSections and GeneralCrossSections below.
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

                    // The property TableId is stored in a column called Table_Id here, while
                    // GeneralCrossSections keeps the column name TableId. Raw SQL against the two
                    // tables must use the respective names.
                    b.Property<string>("TableId")
                        .IsRequired()
                        .HasColumnType("TEXT")
                        .HasColumnName("Table_Id");

                    b.HasKey("Id");

                    b.HasIndex("Name")
                        .IsUnique();

                    // Non-unique index that serves lookups of the cross sections of one table and
                    // the cascade delete coming from Tables.
                    b.HasIndex("TableId");

                    b.ToTable("CrossSections", (string)null);
                });

            // Id is an int without value generation and forms a composite key with
            // GeneralCrossSectionId. The caller must assign it, and it need only be unique within
            // one general cross section, so two sections can each hold a point with Id 1.
            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GcssStressPoint", b =>
                {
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

                    // SQLite has no boolean type, so bools are stored as INTEGER 0 or 1, while
                    // doubles are stored as REAL.
                    b.Property<bool>("UserDefined")
                        .HasColumnType("INTEGER");

                    b.HasKey("GeneralCrossSectionId", "Id");

                    b.ToTable("GcssStressPoint", (string)null);
                });

            // Apart from the key, Name and TableId, every column is a non-nullable double, so an
            // unset value is saved as 0 rather than null.
            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", b =>
                {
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

                    b.HasIndex("TableId");

                    b.ToTable("GeneralCrossSections", (string)null);
                });

            // Uses the same composite key pattern as stress points. The component-ID ints are
            // plain columns with no foreign key declared, so the database does not check them
            // against other parts.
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

                    b.HasKey("GeneralCrossSectionId", "Id");

                    b.ToTable("GeneralCrossSectionPart", (string)null);
                });

            // No navigation leads from a Table to its cross sections. ShapeId is a required text
            // column that is not tied to any relationship in this model.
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

            // Both owned types are stored inside the ComposedCrossSections row itself, keyed by
            // the owner's Id. By EF convention their columns are named after navigation and
            // property, for example Shape_Data or Component_UserCssId.
            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.ComposedCrossSection", b =>
                {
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

                    // All three reference properties are nullable, so a Component can carry any
                    // subset of them. The navigation is still marked required below, so EF always
                    // expects a Component instance on the owner, even when all three columns are
                    // null.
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

                    b.Navigation("Component")
                        .IsRequired();

                    b.Navigation("Shape")
                        .IsRequired();
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.CrossSection", b =>
                {
                    // Required relationship with cascade delete: removing a Table row removes its
                    // CrossSections, and a CrossSection cannot be saved without an existing Table.
                    b.HasOne("PrideZa.UserMprl.Infrastructure.Entities.Table", "Table")
                        .WithMany()
                        .HasForeignKey("TableId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Same layout as the composed Shape, stored in the CrossSections table and
                    // keyed by the cross section's Id.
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
                    // Links each stress point to the StressPoints collection of its general cross
                    // section. Deleting that cross section deletes its points.
                    b.HasOne("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", "GeneralCrossSection")
                        .WithMany("StressPoints")
                        .HasForeignKey("GeneralCrossSectionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("GeneralCrossSection");
                });

            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", b =>
                {
                    // Because this relationship also cascades, deleting one Table removes its
                    // GeneralCrossSections, and through them their parts and stress points, two
                    // levels down.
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

                    // The owned Shape of a part carries a two-column key that mirrors the part's
                    // composite key. EF names those shadow properties by joining the owner type
                    // name with each key name, and stores the shape's columns in the
                    // GeneralCrossSectionPart table.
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

            // Pairs the Parts and StressPoints collection navigations with the WithMany calls
            // above, so each relationship is seen from both ends.
            modelBuilder.Entity("PrideZa.UserMprl.Infrastructure.Entities.GeneralCrossSection", b =>
                {
                    b.Navigation("Parts");

                    b.Navigation("StressPoints");
                });
#pragma warning restore 612, 618
        }
    }
}
