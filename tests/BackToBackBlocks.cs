using System;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Frame mode runs finite blocks back to back (Start, read, Stop). A driver that ends a finite run with a Stop of
    /// its own on another thread is tried here: the first block runs on a thread that holds the task's lock 0.1 s past
    /// its Stop, so that Stop comes late, as on a busy machine, after the next Start. Returns the next block, read on
    /// the calling thread.
    /// </summary>
    static class BackToBackBlocks
    {
        public delegate void Read(ref double[,] buf);

        public static double[,] SecondBlock(object task, int samples, Action start, Read read, Action stop)
        {
            var first = new double[samples, 1];
            var buf = new double[samples, 1];
            var firstRead = new ManualResetEventSlim();
            var holder = new Thread(() =>
            {
                lock (task)
                {
                    start();
                    read(ref first);
                    stop();
                    firstRead.Set();
                    Thread.Sleep(100);
                }
            });
            holder.Start();
            firstRead.Wait();
            start();
            read(ref buf);
            stop();
            holder.Join();
            return buf;
        }
    }
}
