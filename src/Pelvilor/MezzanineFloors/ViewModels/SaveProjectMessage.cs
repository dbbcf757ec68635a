/*
 * Message that says whether a project save should be a save-as.
 */
namespace Pelvilor.MezzanineFloors.ViewModels
{
    class SaveProjectMessage
    {
        public bool saveAs;

        public SaveProjectMessage(bool SaveAs)
        {
            this.saveAs = SaveAs;
        }
    }
}
