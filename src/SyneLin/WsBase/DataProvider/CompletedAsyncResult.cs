/*
 * An IAsyncResult that is complete from construction: it reports synchronous completion and
 * returns the wrapped value both as Data and as AsyncState.
 */
using System;
using System.Threading;

namespace SyneLin.WsBase.DataProvider
{
    public class CompletedAsyncResult<T> : IAsyncResult
    {
        public CompletedAsyncResult(T data)
        {
            this.data = data;
        }

        T data;
        public T Data { get { return data; } }

        public object AsyncState { get { return data; } }
        public WaitHandle AsyncWaitHandle { get { throw new Exception("The method or operation is not implemented."); } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }
    }
}
