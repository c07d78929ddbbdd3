/*
 * Supplies the current time from a source that callers can replace.
 */
using System;

namespace AccountRight.UpdateServices
{
    public interface IClock
    {
        DateTime Now();
    }
}
