using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrideZa.UserMprl.Infrastructure.Entities;

namespace PrideZa.UserMprl.Infrastructure.Config
{
  /// <summary>
  /// A part of a general cross-section: keyed by its section and its own number (given by the caller),
  /// removed with its section, its shape in its own row.
  /// </summary>
  internal class GeneralCrossSectionPartConfig : IEntityTypeConfiguration<GeneralCrossSectionPart>
  {
    public void Configure(EntityTypeBuilder<GeneralCrossSectionPart> builder)
    {
      builder.HasKey(x => new { x.GeneralCrossSectionId, x.Id });
      builder.HasOne(x => x.GeneralCrossSection).WithMany(x => x.Parts).HasForeignKey(x => x.GeneralCrossSectionId).OnDelete(DeleteBehavior.Cascade).IsRequired();
      builder.OwnsOne(x => x.Shape);
      builder.Navigation(x => x.Shape).IsRequired();
    }
  }
}
