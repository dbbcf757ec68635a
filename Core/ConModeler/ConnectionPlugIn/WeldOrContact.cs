namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// What joins the two parts of a general weld command: a weld, or a contact only (the model keeps it as a weld
  /// of type Contact).
  /// </summary>
  public enum WeldOrContact
  {
    Weld,
    Contact,
  }
}
