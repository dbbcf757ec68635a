namespace SyneLin.PictureGallery.Model
{
    /// <summary>
    /// One setting of a gallery picture's setup: its key, its value and the name of the value's type,
    /// by which it is read back.
    /// </summary>
    public class SetupItem
    {
        public string Key { get; set; }

        public object Value { get; set; }

        public string ValueType { get; set; }
    }
}
