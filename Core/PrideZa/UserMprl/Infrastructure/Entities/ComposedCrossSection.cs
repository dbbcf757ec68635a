using System.ComponentModel.DataAnnotations;
namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A user's composed cross-section: its unique name, its shape and the section it is composed of.
  /// </summary>
  public class ComposedCrossSection : EntityBase
  {
    [Required]
    public string Name { get; set; }

    public Shape Shape { get; set; }

    public CrossSectionRef Component { get; set; }
  }
}
