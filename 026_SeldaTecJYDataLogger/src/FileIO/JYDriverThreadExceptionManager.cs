/*
 * Chains exceptions reported from a thread into a singly linked list through FollowingException.
 * Head is the first, and current is the last appended. ReportThreadExceptions throws the head,
 * with the whole chain reachable from it, and resets head, so the next append starts a new chain.
 */
namespace SeldaTec.JY.DataLogger.FileIO
{
    class JYDriverThreadExceptionManager
    {
        private JYDriverException _headException;
        private JYDriverException _currentException;

        public void ClearThreadExceptions()
        {
            _headException = null;
            _currentException = null;
        }

        public void ReportThreadExceptions()
        {
            if (_headException != null)
            {
                JYDriverException headException = _headException;
                _headException = null;
                throw headException;
            }
        }

        public void AppendThreadException(JYDriverException e)
        {
            if (_headException == null)
            {
                //插入第一个异常
                _headException = e;
            }
            else
            {
                _currentException.FollowingException = e;
            }
            _currentException = e;
        }
    }
}
