/*
 * Contract for logging messages and exceptions; ticket overloads also return a Guid through an out
 * parameter.
 */
using System;

namespace Shared.Loggers
{
    public interface ILogger
    {
        void Log(string message);
        void Log(string message, Exception ex);
        void Log(Exception ex);

        void Log(string message, Exception ex, out Guid ticket);
        void Log(Exception ex, out Guid ticket);
    }
}
