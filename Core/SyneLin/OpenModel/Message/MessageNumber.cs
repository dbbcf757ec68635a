namespace SyneLin.OpenModel.Message
{
  /// <summary>
  /// The number of an open model's message; a connection's analysis errors are numbered by their value.
  /// </summary>
  public enum MessageNumber
  {
    None = 0,
    M67108871 = 67108871,
    M67108872 = 67108872,
    M67108873 = 67108873,
    M67108874 = 67108874,
    M67108875 = 67108875,
    M67108876 = 67108876,
    M67108884 = 67108884,
    M67108887 = 67108887,
  }
}
