using System.ComponentModel.DataAnnotations;
using System;

namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A table of the user's cross-sections, all of one shape.
  /// </summary>
  public class Table : EntityBase
  {
    [Required]
    public string Name { get; set; }

    public Guid ShapeId { get; set; }
  }
}
