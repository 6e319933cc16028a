/*
 * Forwards ILogger calls to NLog: messages at Info, exceptions at Error, with exception-only
 * overloads using ex.Message as text.
 */
using System;
using System.Reflection;
using NLog;

namespace Shared.Loggers
{
    public class NLogAdapter : ILogger
    {
        private readonly Logger _log;

        public NLogAdapter()
        {
            // The constructor's declaring type is NLogAdapter, so every instance logs under the
            // logger name "Shared.Loggers.NLogAdapter".
            _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.ToString());
        }
        public void Log(string message)
        {
            _log.Info(message);
        }

        public void Log(string message, Exception ex, out Guid ticket)
        {
            // New random Guid per call.
            ticket = Guid.NewGuid();
            _log.Error(ex, message);
        }

        public void Log(Exception ex, out Guid ticket)
        {
            Log(ex.Message, ex, out ticket);
        }

        public void Log(string message, Exception ex)
        {
            _log.Error(ex, message);
        }

        public void Log(Exception ex)
        {
            Log(ex.Message, ex);
        }
    }
}
