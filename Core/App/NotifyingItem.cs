namespace App
{
    /// <summary>
    /// One module in the module dialog's list.
    /// </summary>
    internal sealed class NotifyingItem
    {
        public string Name { get; set; }
    }
}
