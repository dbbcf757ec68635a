namespace SyneLin.PictureGallery.Model
{
    /// <summary>
    /// A setting a gallery picture was drawn with: its key, its value and the name of the value's type,
    /// which it is read back as.
    /// </summary>
    public class SetupItem
    {
        public string Key { get; set; }

        public object Value { get; set; }

        public string ValueType { get; set; }
    }
}
