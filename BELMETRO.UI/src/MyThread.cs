/*
 * Starts a background worker as soon as it is constructed. The worker calls every ReadParam
 * handler once for each index from 0 to cellCount - 1, then ends. For example, cellCount 3 gives
 * calls with 0, 1 and 2, and 0 or a negative count gives none. Handlers run on the worker thread.
 */
using System.Threading;

namespace BELMETRO.UI
{
    public class MyThread
    {
        /// <summary>
        /// Static, so every MyThread instance shares one handler list, and each instance's loop
        /// calls handlers added through any instance.
        /// </summary>
        private static ReadParamEventHandler readParamHandler;

        private readonly int cellCount;

        public Thread thread1;


        public event ReadParamEventHandler ReadParam
        {
            add
            {
                readParamHandler += value;
            }
            remove
            {
                readParamHandler -= value;
            }
        }

        public MyThread(int cellCount)
        {
            a.dn.SLV0fFIsptsZtjvFft17();
            this.cellCount = cellCount;
            Thread obj = new Thread((ThreadStart)MyRead)
            {
                IsBackground = true
            };
            this.thread1 = obj;
            // The thread starts before the constructor returns, so handlers added afterwards can
            // miss early indexes.
            this.thread1.Start();
        }

        protected void MyRead()
        {
            int i;
            for (i = 0; i < this.cellCount; i++)
            {
                // Copying the delegate to a local stops an unsubscribe on another thread from
                // nulling it between the check and the call.
                ReadParamEventHandler handler = MyThread.readParamHandler;
                if (handler != null)
                {
                    handler(i);
                }
            }
        }

        public void Stop()
        {
            this.thread1.Abort();
        }
    }

}
