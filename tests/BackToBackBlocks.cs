using System;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Frame mode runs finite blocks back to back (Start, read, Stop). A driver that ends a finite run with a Stop of
    /// its own on another thread is tried here: the first block runs on a thread that holds the task's lock 0.1 s past
    /// its Stop, so that Stop comes late, as on a busy machine, after the next Start. Returns the next block, read on
    /// the calling thread. A driver whose Stop takes no lock (002) is held back by busyPool instead: the thread pool,
    /// where that Stop is run, is kept busy for the same 0.1 s.
    /// </summary>
    static class BackToBackBlocks
    {
        public delegate void Read(ref double[,] buf);

        public static double[,] SecondBlock(object task, int samples, Action start, Read read, Action stop, bool busyPool = false)
        {
            var first = new double[samples, 1];
            var buf = new double[samples, 1];
            var firstRead = new ManualResetEventSlim();
            // Pool items that wait for poolFree are queued until one does not start: every pool thread is then taken.
            var poolFree = new ManualResetEventSlim(!busyPool);
            var running = new SemaphoreSlim(0);
            while (!poolFree.IsSet && ThreadPool.QueueUserWorkItem(_ => { running.Release(); poolFree.Wait(); }) && running.Wait(50)) { }
            var holder = new Thread(() =>
            {
                lock (task)
                {
                    start();
                    read(ref first);
                    stop();
                    firstRead.Set();
                    Thread.Sleep(100);
                    poolFree.Set();
                }
            });
            holder.Start();
            firstRead.Wait();
            start();
            read(ref buf);
            stop();
            holder.Join();
            // The second block's run may end with the driver's own Stop on another thread, which the stop() above then
            // finds under way and returns from at once; it is waited for, so it clears no run of the next test's task.
            var pendingStop = task.GetType().GetField("_pendingStop", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            (pendingStop?.GetValue(task) as IAsyncResult)?.AsyncWaitHandle.WaitOne();
            return buf;
        }
    }
}
