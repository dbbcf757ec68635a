using System;

namespace SyneLin.WsLib
{
  /// <summary>
  /// The definition of a library item the library service opened: the id its later calls address.
  /// </summary>
  public class LibItemDefine
  {
    public Guid ItemId { get; set; }
  }
}
