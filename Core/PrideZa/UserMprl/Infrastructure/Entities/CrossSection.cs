using System.ComponentModel.DataAnnotations;
using System;

namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A user's parametric cross-section: its unique name, its table and its shape.
  /// </summary>
  public class CrossSection : EntityBase
  {
    [Required]
    public string Name { get; set; }

    public Guid TableId { get; set; }

    public Table Table { get; set; }

    public Shape Shape { get; set; }
  }
}
