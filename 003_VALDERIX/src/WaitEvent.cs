using System;
using System.Collections.Generic;
using System.Threading;

namespace VALDERIX
{
    /// <summary>
    /// 事件按先后进队列 等待 按照加入先后 来逐一唤醒 IsEnabled为false,不会插入队列中
    /// </summary>
    public class WaitEvent
    {
        /// <summary> 通知事件对象 </summary>
        private AutoResetEvent _autoEvent;

        /// <summary> 条件满足与否 </summary>
        private Func<bool> _conditionHandler;

        /// <summary> 默认为false 为true时表示正在等待 </summary>
        private bool _isEnabled;


        public AutoResetEvent Event
        {
            get { return _autoEvent; }
        }
        public Func<bool> ConditionHandler
        {
            get { return _conditionHandler; }
        }
        public bool IsEnabled
        {
            get { return _isEnabled; }
        }

        public WaitEvent(Func<bool> conditionHandler)
        {
            _autoEvent = new AutoResetEvent(false);
            _conditionHandler = conditionHandler;
            _isEnabled = false;
        }


        /// <summary>
        /// 条件测试，如果条件满足就返回true、否则 宣布等待，推入等待队列
        /// </summary>
        public bool EnqueueWait(Queue<WaitEvent> evQueue, int timeout)
        {

            // 如果条件满足,直接返回
            if (this.ConditionHandler())
            {
                 // When the condition already holds, the queue is not touched.
                 return true;
            }
            else if (timeout == 0)
            {
                // A zero timeout only polls the condition and never queues.
                return false;
            }
            
            // 以下条件不满足的情况

            bool isCompelete;
            // The lock is held through WaitOne, so a second waiter on this instance blocks until
            // the first returns. Set does not take this lock and can still signal.
            lock (this)
            {
                _isEnabled = true;
                // 置位后再测一次条件,避免在测试与置位之间发出的 Set 丢失
                isCompelete = this.ConditionHandler();
                if (!isCompelete)
                {
                    // The queue's own lock is the one the tasks' ActivateWaitEvents holds while it
                    // dequeues and requeues, so the queue is never changed by two threads at once.
                    if (evQueue != null)
                        lock (evQueue)
                            evQueue.Enqueue(this);
                    // 等有令牌或是超时进入
                    isCompelete = this.Event.WaitOne(timeout);
                }
                // A timed-out entry stays in the queue. Clearing the flag and the event under the
                // lock Set takes makes a later Set on it do nothing.
                lock (_autoEvent)
                {
                    _isEnabled = false;
                    this.Event.Reset();
                }
            }
            // True means signalled; the condition is not tested again.
            return isCompelete;
        }

        /// <summary>
        /// 如果条件满足就返回true、否则 宣布等待
        /// </summary>
        public bool Wait(int timeout)
        {
            return EnqueueWait(null, timeout);
        }

        public void Set()
        {
            // A Set with no waiter is dropped, so it cannot release a later wait at once.
            lock (_autoEvent)
            {
                if (_isEnabled)
                    this.Event.Set();
            }
        }
    }

}
