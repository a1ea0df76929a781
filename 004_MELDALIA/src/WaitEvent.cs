using System;
using System.Collections.Generic;
using System.Threading;

namespace MELDALIA
{
    /// <summary>
    /// 表示信号量对象，多线程环境下可用于同步数据.
    /// </summary>
    internal class WaitEvent
    {
        private AutoResetEvent _autoEvent;
        private Func<bool> _conditionHandler;
        private bool _isEnabled;

        /// <summary>
        /// 获取线程的信号.
        /// </summary>
        public AutoResetEvent Event
        {
            get { return this._autoEvent; }
        }

        /// <summary>
        /// 获取线程信号等待的条件.
        /// </summary>
        public Func<bool> ConditionHandler
        {
            get { return this._conditionHandler; }
        }

        /// <summary>
        /// 获取是否该时间等待有效，无效的等待不允许相应信号.
        /// </summary>
        public bool IsEnabled
        {
            get { return this._isEnabled; }
        }

        /// <summary>
        /// 使用指定的条件实例化新对象.
        /// </summary>
        /// <param name="conditionHandler">线程信号等待的条件.</param>
        public WaitEvent(Func<bool> conditionHandler)
        {
            // Starts unsignaled. Each Set releases at most one waiter and then resets
            // automatically.
            this._autoEvent = new AutoResetEvent(false);
            this._conditionHandler = conditionHandler;
            this._isEnabled = false;
        }

        /// <summary>
        /// 添加进等待队列,顺序等待.
        /// </summary>
        /// <param name="evQueue">队列，如果需要多个同步事件，可以使用该参数，该方法会将本实例添加到队列.</param>
        /// <param name="timeout">超时，如果小于0，表示永久等待.</param>
        /// <returns>条件成熟返回true,超时返回false.</returns>
        public bool EnqueueWait(Queue<WaitEvent> evQueue, int timeout)
        {
            // If the condition already holds, returns at once without enqueuing or waiting.
            if (this.ConditionHandler())
            {
                return true;
            }
            // A timeout of 0 only checks the condition and never waits.
            if (timeout == 0)
            {
                return false;
            }
            bool isTimeout;
            // Set does not take this lock, so it can still signal while this lock is held for the
            // whole wait.
            lock (this)
            {
                // IsEnabled is true only during the wait. A Set that arrives outside a wait is
                // dropped rather than left pending for a later wait.
                this._isEnabled = true;
                if (evQueue != null)//希望进行顺序等待才需要该句
                {
                    evQueue.Enqueue(this);
                }
                // WaitOne returns true when the event was signaled and false on timeout; -1 waits
                // without limit.
                isTimeout = this.ConditionHandler() || this.Event.WaitOne(timeout);
                // Cleared under the lock Set takes, so a Set after a timeout cannot leave the
                // event signaled for the next wait.
                lock (this._autoEvent)
                {
                    this._isEnabled = false;
                    this.Event.Reset();
                }
            }
            return isTimeout;
        }

        /// <summary>
        /// 添加进等待队列.
        /// </summary>
        /// <param name="timeout">超时，如果小于0，表示永久等待.</param>
        /// <returns>条件成熟返回true,超时返回false.</returns>
        public bool Wait(int timeout)
        {
            // Same as EnqueueWait, but without joining any queue.
            return this.EnqueueWait(null, timeout);
        }

        /// <summary>
        /// 处理信号，激发等待线程.
        /// </summary>
        public void Set()
        {
            lock (this._autoEvent)
            {
                if (this.IsEnabled)
                {
                    this.Event.Set();
                }
            }
        }
    }
}
