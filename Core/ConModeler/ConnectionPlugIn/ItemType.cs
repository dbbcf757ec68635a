namespace ConModeler.ConnectionPlugIn
{
    /// <summary>The kind of item a library command's part was chosen as: a plate or a cross-section (Unknown: none given).</summary>
    public enum ItemType
    {
        Unknown = 0,
        Plate,
        CrossSection,
    }
}
