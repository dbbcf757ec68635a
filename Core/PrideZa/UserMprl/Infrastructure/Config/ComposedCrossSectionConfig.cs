using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrideZa.UserMprl.Infrastructure.Entities;

namespace PrideZa.UserMprl.Infrastructure.Config
{
  /// <summary>
  /// A composed cross-section: unique by name, its shape and component reference in its own row.
  /// </summary>
  internal class ComposedCrossSectionConfig : IEntityTypeConfiguration<ComposedCrossSection>
  {
    public void Configure(EntityTypeBuilder<ComposedCrossSection> builder)
    {
      builder.HasIndex(x => x.Name).IsUnique();
      builder.OwnsOne(x => x.Shape);
      builder.OwnsOne(x => x.Component);
      builder.Navigation(x => x.Shape).IsRequired();
      builder.Navigation(x => x.Component).IsRequired();
    }
  }
}
