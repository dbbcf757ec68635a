/*
 * Exception for calculation errors. It keeps its own copy of the text passed to the constructor,
 * and Message returns that copy.
 */
using System;
using System.Runtime.Serialization;


namespace Pelvilor.CalcController
{
    [Serializable]
    public class CalculationException : Exception
    {
        #region Fields

        private string message;

        #endregion Fields

        #region Constructors

        public CalculationException(string message)
        {
            // The base constructor runs without the text, so this field is the only place the
            // message is kept.
            this.message = message;
        }

        #endregion Constructors

        #region Properties

        public override string Message
        {
            get { return this.message; }
        }

        #endregion Properties

        #region Methods

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion Methods
    }
}
