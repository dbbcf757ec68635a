using System;

namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A row of the user's library database, keyed by its id.
  /// </summary>
  public abstract class EntityBase
  {
    public Guid Id { get; set; }
  }
}
