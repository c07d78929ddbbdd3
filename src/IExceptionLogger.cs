/*
 * Declares a single way to record a warning together with its exception.
 */
using System;

namespace AccountRight.UpdateServices
{
    public interface IExceptionLogger
    {
        void LogWarning(string message, Exception exception);
    }
}
