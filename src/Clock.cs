/*
 * Returns the current local time on each call through IClock.
 */
using System;

namespace AccountRight.UpdateServices
{
    public class Clock : IClock
    {
        public DateTime Now()
        {
            return DateTime.Now;
        }
    }
}
