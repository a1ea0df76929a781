/*
 * Collects driver exceptions into a singly linked chain through FollowingException, then throws
 * the chain's head, so one throw carries every exception appended since the last report or clear.
 */
namespace BelbeDex
{
    public class JYDriverThreadExceptionManager
    {
        private JYDriverException _headException = null;
        private JYDriverException _currentException = null;

        /// <summary>
        /// Clears exceptions reported on this thread.
        /// </summary>
        public void ClearThreadExceptions()
        {
            _headException = null;
            _currentException = null;
        }

        /// <summary>
        /// Reports exception errors and warnings to the user.
        /// </summary>
        public void ReportThreadExceptions()
        {
            if (_headException != null)
            {
                var rep = _headException;
                _headException = null;
                throw rep;
            }
        }

        public void AppendThreadException(JYDriverException e)
        {
            // The first exception becomes the head and later ones link from the previous tail, so
            // _currentException is the tail whenever a head exists.
            if (_headException == null)
                _headException = e;
            else
                _currentException.FollowingException = e;
            _currentException = e;
        }
    }
}
