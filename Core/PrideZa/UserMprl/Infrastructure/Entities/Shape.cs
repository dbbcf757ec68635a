using System.ComponentModel.DataAnnotations;
using System;
using Microsoft.EntityFrameworkCore;

namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A cross-section's shape: the id of its type and its dimensions as serialized text; stored in its
  /// owner's row.
  /// </summary>
  [Owned]
  public class Shape
  {
    public Guid TypeId { get; set; }

    [Required]
    public string Data { get; set; }
  }
}
