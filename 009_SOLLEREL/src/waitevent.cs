using System;
using System.Collections.Generic;
using System.Threading;

namespace SOLLEREL
{
    /// <summary>
    /// Pairs a condition with an auto-reset event. Set only wakes a waiter that is currently inside
    /// EnqueueWait.
    /// </summary>
    internal class WaitEvent
    {
        private AutoResetEvent _autoEvent;
        /// <summary>
        /// 获取 AutoResetEvent 
        /// </summary>
        public AutoResetEvent Event
        {
            get { return _autoEvent; }
        }

        private Func<Boolean> _conditionHandler;
        /// <summary>
        /// 条件横切函数
        /// </summary>
        public Func<Boolean> ConditionHandler
        {
            get { return _conditionHandler; }
        }

        private Boolean _isEnabled;
        /// <summary>
        /// 是否允许检查条件横切函数 ConditionHandler 的返回值。
        /// </summary>
        public Boolean IsEnabled
        {
            get { return _isEnabled; }
        }

        /// <summary>
        /// 等待事件与它对应的等待条件
        /// </summary>
        /// <param name="conditionHandler">
        /// 对被观测的事件进行横切观测的条件横切函数，
        /// 横切函数返回true表示条件已经满足。
        /// </param>
        public WaitEvent(Func<Boolean> conditionHandler)
        {
            // Starts unsignaled and disabled, so a Set before any wait is ignored.
            _autoEvent = new AutoResetEvent(false);
            _conditionHandler = conditionHandler;
            _isEnabled = false;
        }

        /// <summary>
        /// 等待指定的毫秒数
        /// </summary>
        /// <param name="evQueue">等待事件的队列</param>
        /// <param name="timeout">等待超时的时间</param>
        /// <returns>条件已经被满足返回true, 否则返回false</returns>
        public Boolean EnqueueWait(Queue<WaitEvent> evQueue, int timeout)
        {
            //如果条件已经满足则立即返回
            if (ConditionHandler())
            {
                return true;
            }

            // A zero timeout only polls the condition and never enqueues.
            if (timeout == 0)
            {
                return false;
            }

            bool result;

            // The lock lets only one waiter per instance wait at a time. Set does not take this
            // lock, so it can signal while the waiter holds it.
            lock (this)
            {
                // Enabled before enqueuing, so a signaler that finds this instance in the queue
                // can wake it. This method never removes it from the queue.
                _isEnabled = true;
                //如果条件不满足则插入队列，显示本事件对触发条件的横切关注。
                if (evQueue != null)
                {
                    evQueue.Enqueue(this);
                }
                //等待收到指定事件的对象唤醒。
                result = ConditionHandler() || Event.WaitOne(timeout);
                // result says whether the condition held once enabled or the event fired before
                // the timeout. A timeout of -1 waits without limit.
                lock (_autoEvent)
                {
                    _isEnabled = false;
                    Event.Reset();
                }
            }
            return result;
        }

        /// <summary>
        /// 等待指定的毫秒数
        /// </summary>
        /// <param name="timeout">等待超时的时间</param>
        /// <returns>条件已经被满足返回true, 否则返回false</returns>       
        public Boolean Wait(int timeout)
        {
            return EnqueueWait(null, timeout);
        }

        /// <summary>
        /// 触发条件满足的事件
        /// </summary>
        public void Set()
        {
            // Signals are dropped when no wait is active.
            lock (_autoEvent)
            {
                if (_isEnabled)
                {
                    Event.Set();
                }
            }
        }
    }
}
