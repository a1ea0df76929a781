/*
 * Lets a thread block until a condition holds or another thread signals it. EnqueueWait returns at
 * once if the condition is already true. Otherwise it can put itself on a queue, then waits on an
 * AutoResetEvent up to the timeout. Set only signals while such a wait is in progress.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace SeldaTec.JY.DataLogger.FileIO
{
    class WaitEvent
    {
        private AutoResetEvent _autoEvent;
        private Func<bool> _conditionHandler;
        private bool _isEnabled; //只要这个值为真，任意线程都可以调用set
        public AutoResetEvent Event { get { return _autoEvent; } }
        public Func<bool> ConditionHandler { get { return _conditionHandler; } }
        public bool IsEnabled { get { return _isEnabled; } }

        public WaitEvent(Func<bool> conditionHandler)
        {
            _autoEvent = new AutoResetEvent(false);
            _conditionHandler = conditionHandler;
            _isEnabled = false;
        }

        /// <summary>
        /// 把当前事件加入等待队列
        /// </summary>
        /// <param name="evQueue">等待队列</param>
        /// <param name="timeout">等待的时间</param>
        /// <returns>false则超时</returns>
        public bool EnqueueWait(Queue<WaitEvent> evQueue, int timeout)
        {
            // The condition is checked before any waiting, and a timeout of 0 makes this a single
            // poll.
            if (ConditionHandler.Invoke()) { return true; }
            if (timeout == 0) { return false; }

            bool flag;

            // Locking the instance lets only one thread wait on it at a time; other callers block
            // on the lock first.
            lock (this)
            {
                _isEnabled = true;
                if (evQueue != null)
                {
                    evQueue.Enqueue(this);
                }

                flag = Event.WaitOne(timeout);

                // Once the wait ends, Set is ignored again, so a Set arriving between waits does
                // not pre-signal the next one.
                _isEnabled = false;
            }

            return flag;
        }

        /// <summary>
        /// 对EnqueueWait的简化形式
        /// 只是等待一段时间而已
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public bool Wait(int timeout)
        {
            return EnqueueWait(null, timeout);
        }

        public void Set()
        {
            if (_isEnabled)
            {
                Event.Set();
            }
        }
    }
}
