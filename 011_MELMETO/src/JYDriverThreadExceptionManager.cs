namespace MELMETO
{
    /// <summary>
    /// Keeps what the record threads raise until the caller's next preview or status call
    /// reports it. The exception type is this part's, so 021's manager does not take it.
    /// </summary>
    internal class JYDriverThreadExceptionManager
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
                var rep = _headException;
                _headException = null;
                throw rep;
            }
        }

        public void AppendThreadException(JYDriverException e)
        {
            if (_headException == null)
                _headException = e;
            else
                _currentException.FollowingException = e;
            _currentException = e;
        }
    }
}
