using System;
using Microsoft.EntityFrameworkCore;

namespace PrideZa.UserMprl.Infrastructure.Entities
{
  /// <summary>
  /// A reference to a cross-section: a library element by its table and name, or a user's section by its id.
  /// </summary>
  [Owned]
  public class CrossSectionRef
  {
    public string MprlElementName { get; set; }

    public Guid? MprlTableId { get; set; }

    public Guid? UserCssId { get; set; }
  }
}
