/*
 * Message with no data; its type alone identifies the request.
 */
namespace Pelvilor.MezzanineFloors.ViewModels
{
    class SaveProjectOrFileMessage
    {
    }
}
