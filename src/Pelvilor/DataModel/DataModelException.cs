/*
 * Exception for data-model errors whose Message returns the exact text given to the constructor,
 * held in its own field rather than handed to the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Pelvilor.DataModel
{
    [Serializable()]
    public class DataModelException : Exception
    {
        private String message;

        public DataModelException(String message)
        {
            this.message = message;
        }

        public override String Message
        {
            get
            {
                return this.message;
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
