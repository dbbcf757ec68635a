namespace PrideZa.Diagnostics
{
    /// <summary>
    /// Handed to the callback that a log call takes, to append attachments to that message.
    /// </summary>
    public interface IIdeaAttachmentAppender
    {
    }
}
