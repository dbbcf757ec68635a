/*
 * Plain holder that wraps one object, which can be replaced after construction.
 */
namespace Pelvilor.Common.Events
{
    public class OpenFile
    {
        public OpenFile(object data)
        {
            this.Data = data;
        }

        public object Data { get; set; }
    }
}
