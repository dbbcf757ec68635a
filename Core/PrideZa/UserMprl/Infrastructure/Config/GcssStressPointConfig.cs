using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrideZa.UserMprl.Infrastructure.Entities;

namespace PrideZa.UserMprl.Infrastructure.Config
{
  /// <summary>
  /// A stress point of a general cross-section: keyed by its section and its own number (given by the
  /// caller), removed with its section.
  /// </summary>
  internal class GcssStressPointConfig : IEntityTypeConfiguration<GcssStressPoint>
  {
    public void Configure(EntityTypeBuilder<GcssStressPoint> builder)
    {
      builder.HasKey(x => new { x.GeneralCrossSectionId, x.Id });
      builder.Property(x => x.PointType).IsRequired();
      builder.HasOne(x => x.GeneralCrossSection).WithMany(x => x.StressPoints).HasForeignKey(x => x.GeneralCrossSectionId).OnDelete(DeleteBehavior.Cascade).IsRequired();
    }
  }
}
