using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrideZa.UserMprl.Infrastructure.Entities;

namespace PrideZa.UserMprl.Infrastructure.Config
{
  /// <summary>
  /// A general cross-section: unique by name, in its table (removed with it).
  /// </summary>
  internal class GeneralCrossSectionConfig : IEntityTypeConfiguration<GeneralCrossSection>
  {
    public void Configure(EntityTypeBuilder<GeneralCrossSection> builder)
    {
      builder.HasIndex(x => x.Name).IsUnique();
      builder.HasOne(x => x.Table).WithMany().HasForeignKey(x => x.TableId).OnDelete(DeleteBehavior.Cascade).IsRequired();
    }
  }
}
