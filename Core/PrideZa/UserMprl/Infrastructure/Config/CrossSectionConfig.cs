using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrideZa.UserMprl.Infrastructure.Entities;

namespace PrideZa.UserMprl.Infrastructure.Config
{
  /// <summary>
  /// A parametric cross-section: unique by name, in its table (column Table_Id, removed with it), its
  /// shape in its own row.
  /// </summary>
  internal class CrossSectionConfig : IEntityTypeConfiguration<CrossSection>
  {
    public void Configure(EntityTypeBuilder<CrossSection> builder)
    {
      builder.HasIndex(x => x.Name).IsUnique();
      builder.Property(x => x.TableId).HasColumnName("Table_Id");
      builder.HasOne(x => x.Table).WithMany().HasForeignKey(x => x.TableId).OnDelete(DeleteBehavior.Cascade).IsRequired();
      builder.OwnsOne(x => x.Shape);
      builder.Navigation(x => x.Shape).IsRequired();
    }
  }
}
