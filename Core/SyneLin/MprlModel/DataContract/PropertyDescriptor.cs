namespace SyneLin.MprlModel.DataContract
{
  /// <summary>
  /// One stored value of an element's data contract: its "Interface.Property" name, value and CLR type name.
  /// </summary>
  public class PropertyDescriptor
  {
    public string Name { get; set; }
    public object Value { get; set; }
    public string Type { get; set; }
  }
}
